using System.Configuration;

namespace zenlatroObject
{
  /// <summary>
  /// The signed-in user's values, which the host sets before it shows its controls.
  /// </summary>
  public class AppResource
  {
    public static int RES_UID;
    public static string RES_USERNAME = "";
    public static bool RES_IS_TASKUSER;
    public static int SECURITY_UID;
  }

  /// <summary>
  /// Settings read from the host's App.config.
  /// </summary>
  public class AppSetting
  {
    public static string Xceed_SmartUI_Licence
    {
      get { return ConfigurationManager.AppSettings["Xceed_SmartUI_Licence"]; }
    }

    public static string ConnectionString
    {
      get { return ConfigurationManager.ConnectionStrings["zenlatro"].ConnectionString; }
    }
  }
}
