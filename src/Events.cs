using System.Windows.Forms;
using System.ComponentModel.Design;

namespace dalreTec
{
	/// <summary>
	///    Represents the method that will handle the MenuClick event.  This
	///    event is raised when a user clicks on a OutlookBarFolder.
	/// </summary>
	public  delegate  void OutlookBar_MenuClick_EventHandler (int projectID);

	/// <summary>
	///    Represents the method that will handle the StatusBarUpdate event.  This
	///    event is raised when a user moves over a OutlookBarFolder.
	/// </summary>
	public  delegate  void OutlookBar_StatusBarUpdate_EventHandler (string text);
}
