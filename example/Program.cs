// The example host: a form that holds ctlOutlookBar, sets the signed-in user from the command line
// (user name, task user true or false, security level) and shows what the control raises.
using System;
using System.Drawing;
using System.Windows.Forms;
using dalreTec;
using zenlatroObject;

namespace Example
{
  public class MainForm : Form
  {
    private readonly ctlOutlookBar outlookBar = new ctlOutlookBar();
    private readonly ListBox eventList = new ListBox();
    private readonly StatusStrip statusBar = new StatusStrip();
    private readonly ToolStripStatusLabel statusText = new ToolStripStatusLabel();

    public MainForm()
    {
      Text = "ctlOutlookBar example - " + AppResource.RES_USERNAME;
      Size = new Size(600, 450);
      outlookBar.Dock = DockStyle.Left;
      outlookBar.Width = 160;
      eventList.Dock = DockStyle.Fill;
      statusBar.Items.Add(statusText);
      // The fill-docked list is added first because WinForms docks the last-added control first.
      // The status strip and the bar therefore claim their edges, and the list fills what is left;
      // added last, the list would take the whole client area first.
      Controls.Add(eventList);
      Controls.Add(outlookBar);
      Controls.Add(statusBar);

      // Each handler below appends one labelled line to the list, with the integer ID the control
      // passes.
      outlookBar.Event_StatusBar_UpdateText += text => statusText.Text = text;
      outlookBar.Event_Outlook_ProjEditClick += id => Show("Edit project", id);
      outlookBar.Event_Outlook_ProjNewClick += id => Show("New project", id);
      outlookBar.Event_Outlook_ProjDeleteClick += id => Show("Delete project", id);
      outlookBar.Event_Outlook_ProjChangeClick += id => Show("Project chosen", id);
      outlookBar.Event_Outlook_DocChangeClick += id => Show("Project documents", id);
      outlookBar.Event_Outlook_TimesheetClick += id => Show("Timesheet", id);
      outlookBar.Event_Outlook_CommonClick += id => Show("Common documents", id);
      // Form_Display runs on Load, after every handler above is attached.
      Load += (sender, e) => outlookBar.Form_Display();
    }

    private void Show(string eventName, int projectID)
    {
      eventList.Items.Add(eventName + ": ID " + projectID);
    }

    [STAThread]
    private static void Main(string[] args)
    {
      // These values must be set before MainForm is built, because its constructor reads
      // RES_USERNAME for the title. For example, arguments "user1 false 40" give a user who is not
      // a task user and has security 40.
      AppResource.RES_USERNAME = args.Length > 0 ? args[0] : Environment.UserName;
      // bool.Parse and int.Parse throw FormatException on text such as "yes", so a malformed
      // argument stops the program before any form opens.
      AppResource.RES_IS_TASKUSER = args.Length > 1 ? bool.Parse(args[1]) : true;
      AppResource.SECURITY_UID = args.Length > 2 ? int.Parse(args[2]) : 50;
      Application.Run(new MainForm());
    }
  }
}
