using System.Windows.Forms;

namespace zenlatroFunctions
{
  public class StringFunctions
  {
    /// <summary>
    /// The value's text as a whole number; 0 for null or for what is not one.
    /// </summary>
    public static int GetInteger(object value)
    {
      int result;
      return value != null && int.TryParse(value.ToString(), out result) ? result : 0;
    }

    /// <summary>
    /// True for the text of a true boolean ("True" as a DataRow gives it); false otherwise.
    /// </summary>
    public static bool GetBoolean(string value)
    {
      bool result;
      return bool.TryParse(value, out result) && result;
    }
  }

  public class DialogFunctions
  {
    public static void ShowWarningMsg(IWin32Window owner, string text)
    {
      MessageBox.Show(owner, text, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }
  }
}
