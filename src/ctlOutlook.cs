/*
 * Builds a side bar of up to four groups (Projects, Timesheet, Documents, Common) and fills the
 * Projects and Documents groups from one table of project rows loaded by Form_Load_ProjectNames,
 * so that table must be loaded before either group is rebuilt. The host calls Form_Display once to
 * build everything, then Form_Refresh, Form_OutlookBar_NewProject or Form_OutlookBar_EditProject
 * to reload. Item clicks update the shared current project ID and view mode, mark the chosen item
 * bold and raise events to the host. The bold font is the record of the selection that later
 * clicks read back. A mouse press on the bar recomputes which project menu items are enabled from
 * the expanded group, the current project and the security level.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Xceed.SmartUI;
using Xceed.SmartUI.Controls.OutlookShortcutBar;

using zenlatroFunctions;
using zenlatroData;
using zenlatroObject;
using zenlatroTypes;

namespace dalreTec
{
	/// <summary>
	/// The int argument carries a project ID: the current one for edit, delete, change, timesheet
	/// and common, the chosen document item's ID for document change, and always 0 for new.
	/// </summary>
	public delegate void OutlookBar_MenuClick_EventHandler(int projectID);
	public delegate void OutlookBar_StatusBarUpdate_EventHandler(string theMessageHelp);

  /// <summary>
  /// Summary description for ctlOutlookBar.
  /// </summary>
  public class ctlOutlookBar : System.Windows.Forms.UserControl
  {
		/// <summary>
		/// The handlers below invoke these events directly, so each one needs a subscriber before
		/// the user can click, or the call throws a NullReferenceException.
		/// </summary>
		public event OutlookBar_MenuClick_EventHandler Event_Outlook_ProjEditClick;
		public event OutlookBar_MenuClick_EventHandler Event_Outlook_ProjDeleteClick;
		public event OutlookBar_MenuClick_EventHandler Event_Outlook_ProjNewClick;
		public event OutlookBar_MenuClick_EventHandler Event_Outlook_ProjChangeClick;
		public event OutlookBar_MenuClick_EventHandler Event_Outlook_DocChangeClick;
		public event OutlookBar_MenuClick_EventHandler Event_Outlook_TimesheetClick;
		public event OutlookBar_MenuClick_EventHandler Event_Outlook_CommonClick;
		public event OutlookBar_StatusBarUpdate_EventHandler Event_StatusBar_UpdateText;
	
		/// <summary>
		/// Indexes into imageOutlook in the key order set in InitializeComponent: 0 project, 1
		/// timesheet, 2 folder, 3 complete project.
		/// </summary>
		private enum ImageListOutlook
		{
			Project,
			Timesheet,
			CommonDocument,
			ProjectComplete,
		}
		/// <summary>
		/// Indexes into imageMenu in the key order set in InitializeComponent: 0 new, 1 edit, 2
		/// delete, 3 refresh.
		/// </summary>
		private enum ImageListMenu
		{
			ProjectNew,
			ProjectEdit,
			Delete,
			Refresh,
		}

    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private SmartOutlookShortcutBar smartOutlookShortcutBar1;
    private System.Windows.Forms.ImageList imageOutlook;
    private Group grpProjects;
    private Group grpTimeSheets;
    private Group grpDocuments;
    private Group grpCommon;
    private System.Windows.Forms.ImageList imageMenu;

    /// <summary>
    /// -1 means no project is current; Form_Setup_Data_Project treats any value of 0 or less as
    /// unset and adopts the first row's ID.
    /// </summary>
    private int mCurrentProjectID = -1;
    /// <summary>
    /// Records which view was last chosen; the item click handlers set it, and Form_Refresh and the
    /// group click handlers read it.
    /// </summary>
    private fMainViewControls mFormViewControl = fMainViewControls.PM;
    /// <summary>
    /// Project rows from Projects.GetNames: column 0 the ID, 1 the name, 2 a flag read as a
    /// boolean. It is null after a failed load, and the Projects and Documents rebuilds then do
    /// nothing.
    /// </summary>
    private System.Data.DataTable mdtProjectNames = null;

    public ctlOutlookBar()
    {
			// The license key is assigned before InitializeComponent creates the Xceed bar.
			Xceed.SmartUI.Licenser.LicenseKey = AppSetting.Xceed_SmartUI_Licence;

      // Required for Designer Support
      InitializeComponent();
    }

    // <summary> 
    // Clean up any resources being used.
    // </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
			this.components = new System.ComponentModel.Container ();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof(ctlOutlookBar));
			this.smartOutlookShortcutBar1 = new Xceed.SmartUI.Controls.OutlookShortcutBar.SmartOutlookShortcutBar (this.components);
			this.imageOutlook = new System.Windows.Forms.ImageList (this.components);
			this.imageMenu = new System.Windows.Forms.ImageList (this.components);
			((System.ComponentModel.ISupportInitialize)(this.smartOutlookShortcutBar1)).BeginInit ();
			this.SuspendLayout ();
			// 
			// smartOutlookShortcutBar1
			// 
			this.smartOutlookShortcutBar1.BackColor = System.Drawing.Color.White;
			this.smartOutlookShortcutBar1.Font = new System.Drawing.Font ("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.smartOutlookShortcutBar1.ItemsImageList = this.imageOutlook;
			this.smartOutlookShortcutBar1.Location = new System.Drawing.Point (0, 0);
			this.smartOutlookShortcutBar1.Name = "smartOutlookShortcutBar1";
			this.smartOutlookShortcutBar1.Size = new System.Drawing.Size (90, 338);
			this.smartOutlookShortcutBar1.TabIndex = 0;
			this.smartOutlookShortcutBar1.Text = "smartOutlookShortcutBar1";
			this.smartOutlookShortcutBar1.MouseDown += new System.Windows.Forms.MouseEventHandler (this.smartOutlookShortcutBar1_MouseDown);
			// 
			// imageOutlook
			// 
			this.imageOutlook.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject ("imageOutlook.ImageStream")));
			this.imageOutlook.TransparentColor = System.Drawing.Color.Transparent;
			this.imageOutlook.Images.SetKeyName (0, "16_Menu_Project.bmp");
			this.imageOutlook.Images.SetKeyName (1, "16_Outlook_Time.bmp");
			this.imageOutlook.Images.SetKeyName (2, "16_Menu_Folder_Custom.bmp");
			this.imageOutlook.Images.SetKeyName (3, "16_Menu_ProjectComplete.bmp");
			// 
			// imageMenu
			// 
			this.imageMenu.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject ("imageMenu.ImageStream")));
			this.imageMenu.TransparentColor = System.Drawing.Color.White;
			this.imageMenu.Images.SetKeyName (0, "16_Menu_ProjectNew.bmp");
			this.imageMenu.Images.SetKeyName (1, "16_Menu_ProjectEdit.bmp");
			this.imageMenu.Images.SetKeyName (2, "16_Menu_Delete_Tran.bmp");
			this.imageMenu.Images.SetKeyName (3, "16_Menu_Refresh_Tran.bmp");
			// 
			// ctlOutlookBar
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add (this.smartOutlookShortcutBar1);
			this.Name = "ctlOutlookBar";
			this.Size = new System.Drawing.Size (102, 338);
			this.Load += new System.EventHandler (this.ctlOutlookBar_Load);
			this.Resize += new System.EventHandler (this.ctlOutlookBar_Resize);
			((System.ComponentModel.ISupportInitialize)(this.smartOutlookShortcutBar1)).EndInit ();
			this.ResumeLayout (false);
    }
    #endregion

    /// <summary>
    /// Left empty; the groups are built when the host calls Form_Display.
    /// </summary>
    private void ctlOutlookBar_Load(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// A value set here takes effect on the next rebuild of the Projects and Documents groups,
    /// which select and bold the matching item.
    /// </summary>
    public int Form_CurrentProjID
    {
      get
      {
        return mCurrentProjectID;
      }
      set
      {
        mCurrentProjectID = value;
      }
    }

    private void ctlOutlookBar_Resize(object sender, System.EventArgs e)
    {
      // The bar has no Dock setting and starts narrower than the control (90 wide in a 102-wide
      // control), so it is resized here to fill the control.
      smartOutlookShortcutBar1.Size = new Size(this.Width, this.Height);
    }

    public void Form_Display()
    {
      Debug.WriteLine("OUTLOOOK - Form_Display - RES_UID:" + AppResource.RES_UID.ToString() + AppResource.RES_USERNAME);
      // Sizing the bar first makes it match the control before the groups are built.
      this.ctlOutlookBar_Resize(this, new System.EventArgs());
      smartOutlookShortcutBar1.Items.Clear();

      // set-up outlook bar control
      this.Form_Setup_OutlookBar_Groups();
      // Groups must exist before the menus and data, and the project load must come before the
      // data setups that read mdtProjectNames.
      this.Form_Setup_OutlookBar_Menus();
      this.Form_Load_ProjectNames();

      // grpProjects is null for users who are not task users, so they start with the Timesheet
      // group expanded instead.
      if (grpProjects != null)
      {
        // Select Project Menu Item
        Form_Setup_Data_Project(true);
        Form_Setup_Data_Timesheet(false);
        Form_Setup_Data_Document(false);
        Form_Setup_Data_Common(false);
        grpProjects.Expanded = true;
        grpTimeSheets.Expanded = false;
        grpDocuments.Expanded = false;
        grpCommon.Expanded = false;
      }
      else
      {
        Form_Setup_Data_Timesheet(true);
        Form_Setup_Data_Document(false);
        Form_Setup_Data_Common(false);
        grpTimeSheets.Expanded = true;
        grpDocuments.Expanded = false;
        grpCommon.Expanded = false;
      }
    }

    public void Form_Refresh()
    {
      this.Form_Load_ProjectNames();

      // Only the group of the last chosen view is rebuilt. The PM branch also needs a Projects
      // group, and a TM view reloads the table without rebuilding any group.
      if (mFormViewControl == fMainViewControls.PM && grpProjects != null)
      {
        this.Form_Setup_Data_Project(true);
        this.Form_Setup_Data_Document(false);
        grpProjects.Expanded = true;
      }
      else
        if (mFormViewControl == fMainViewControls.DM)
        {
          // The Projects group is rebuilt without expanding, so its selection still tracks
          // mCurrentProjectID.
          this.Form_Setup_Data_Project(false);
          this.Form_Setup_Data_Document(true);
          grpDocuments.Expanded = true;
        }
        else
          if (mFormViewControl == fMainViewControls.MA)
          {
            grpCommon.Expanded = true;
          }
    }

    /// ***************************************************************************
    /// Routine: Form_OutlookBar_NewProject
    /// Description: Reload the project names and select the given project
    /// 
    /// ***************************************************************************
    public void Form_OutlookBar_NewProject(int projectID)
    {
      Debug.WriteLine("ctlOutlookBar: Form_OutlookBar_NewProject projectID:" + projectID.ToString());
      // Setting the ID before the rebuild makes the new project the one selected and bolded if the
      // reloaded table contains it; otherwise the first project is taken.
      mCurrentProjectID = projectID;
      this.Form_Load_ProjectNames();

      // Select Project Menu Item
      Form_Setup_Data_Project(true);
      Form_Setup_Data_Document(false);
    }

    public void Form_OutlookBar_EditProject(int projectID)
    {
			Debug.WriteLine ("ctlOutlookBar: Form_OutlookBar_EditProject projectID:" + projectID.ToString ());
      // Same steps as for a new project, so the edited name appears and the project stays
      // selected.
      mCurrentProjectID = projectID;
      this.Form_Load_ProjectNames();

      // Select Project Menu Item
      Form_Setup_Data_Project(true);
      Form_Setup_Data_Document(false);
    }

    /// ***********************************************************************************
    /// Routine: Form_Setup_OutlookBar_Groups
    /// Description: Setup the Outlook bar control with the 4 groups
    /// 
    /// ***********************************************************************************
    private void Form_Setup_OutlookBar_Groups()
    {
      // Clearing first drops any earlier groups, so a repeated Form_Display does not add
      // duplicates. The groups are new objects each time, so the earlier Click handlers go with
      // them.
      smartOutlookShortcutBar1.Items.Clear();

      // Only task users get a Projects group; the null left otherwise is the flag that the rest of
      // the control checks.
      if (AppResource.RES_IS_TASKUSER)
      {
        grpProjects = new Group();
        grpProjects.Text = "Projects";
        grpProjects.Click += new Xceed.SmartUI.SmartItemClickEventHandler(onOutlookBar_ProjectGroup_Click);
        smartOutlookShortcutBar1.Items.Add(grpProjects);
      }
      else
      {
        grpProjects = null;
      }

      // Timesheets
      grpTimeSheets = new Group();
      grpTimeSheets.Text = "Timesheet";
      grpTimeSheets.Click += new Xceed.SmartUI.SmartItemClickEventHandler(onOutlookBar_TimesheetGroup_Click);
      smartOutlookShortcutBar1.Items.Add(grpTimeSheets);

      // Documents
      grpDocuments = new Group();
      grpDocuments.Text = "Documents";
      grpDocuments.Click += new Xceed.SmartUI.SmartItemClickEventHandler(onOutlookBar_DocumentGroup_Click);
      smartOutlookShortcutBar1.Items.Add(grpDocuments);

      // Common
      grpCommon = new Group();
      grpCommon.Text = "Common";
      grpCommon.Click += new Xceed.SmartUI.SmartItemClickEventHandler(onOutlookBar_CommonGroup_Click);
      smartOutlookShortcutBar1.Items.Add(grpCommon);
    }

    /// ***********************************************************************************
    /// Routine: Form_Setup_OutlookBar_Menus
    /// Description: Setup the outlook bar context menu
    ///               - Edit, New, Delete and Refresh Projects
    /// ***********************************************************************************
    private void Form_Setup_OutlookBar_Menus()
    {
      bool isEnabled = false;
      // A new menu replaces the earlier one on each Form_Display.
      ContextMenuStrip outlookBarContextMenu = new ContextMenuStrip();

      // Separators take indexes too, so Edit, New, Delete and Refresh sit at 0, 2, 4 and 6; the
      // Enabled lines below depend on that order.
      outlookBarContextMenu.Items.Add("Edit Project...", imageMenu.Images[(int)ImageListMenu.ProjectEdit],
                                new System.EventHandler(onOutlook_Menu_EditClick));
      outlookBarContextMenu.Items.Add("-");
      outlookBarContextMenu.Items.Add("New Project...", imageMenu.Images[(int)ImageListMenu.ProjectNew],
                                new System.EventHandler(onOutlook_Menu_NewClick));
      outlookBarContextMenu.Items.Add("-");
      outlookBarContextMenu.Items.Add("Delete Project...", imageMenu.Images[(int)ImageListMenu.Delete],
                                new System.EventHandler(onOutlook_Menu_DeleteClick));
      outlookBarContextMenu.Items.Add("-");
      outlookBarContextMenu.Items.Add("Refresh", imageMenu.Images[(int)ImageListMenu.Refresh],
                              new System.EventHandler(onOutlook_Menu_RefreshClick));
      // add this context menu  to the Outlook Bar popup menu
      this.smartOutlookShortcutBar1.ContextMenuStrip = outlookBarContextMenu;

      // A security level of 50 or more enables Edit, New and Delete; Refresh stays enabled.
      if (AppResource.SECURITY_UID >= 50)
      {
        isEnabled = true;
      }

      // initially restricted
      smartOutlookShortcutBar1.ContextMenuStrip.Items[0].Enabled = isEnabled;
      smartOutlookShortcutBar1.ContextMenuStrip.Items[2].Enabled = isEnabled;
      smartOutlookShortcutBar1.ContextMenuStrip.Items[4].Enabled = isEnabled;
    }

    /// <summary>
    /// Runs on every mouse press on the bar, so a right-click sets the items' state from the group
    /// expanded at that moment.
    /// </summary>
    private void Form_Setup_OutlookBar_MenusUpdate()
    {
      bool menuEnabled = false;
      bool menuProjectEnabled = false;

      if (grpProjects == null)
      {
        // Without a Projects group, the three project items are turned off whenever another group
        // is open; if no group is open they keep their state.
        if (grpCommon.Expanded || grpDocuments.Expanded || grpTimeSheets.Expanded)
        {
          smartOutlookShortcutBar1.ContextMenuStrip.Items[0].Enabled = false;
          smartOutlookShortcutBar1.ContextMenuStrip.Items[2].Enabled = false;
          smartOutlookShortcutBar1.ContextMenuStrip.Items[4].Enabled = false;
        }
      }
      else
      {
        if (AppResource.SECURITY_UID >= 50)
        {
          menuEnabled = true;
        }
        if (smartOutlookShortcutBar1.ContextMenuStrip != null)
        {
          // With Projects open, Edit and Delete depend only on a positive current project ID, and
          // New only on the security level. For example, level 40 with ID 7 enables Edit and
          // Delete but not New.
          if (grpProjects.Expanded)
          {
            if (mCurrentProjectID > 0)
            {
              menuProjectEnabled = true;
            }
            smartOutlookShortcutBar1.ContextMenuStrip.Items[0].Enabled = menuProjectEnabled;
            smartOutlookShortcutBar1.ContextMenuStrip.Items[2].Enabled = menuEnabled;
            smartOutlookShortcutBar1.ContextMenuStrip.Items[4].Enabled = menuProjectEnabled;
          }
          else
          {
            // If no group is expanded, the items keep whatever state they had.
            if (grpCommon.Expanded || grpDocuments.Expanded || grpTimeSheets.Expanded)
            {
              smartOutlookShortcutBar1.ContextMenuStrip.Items[0].Enabled = false;
              smartOutlookShortcutBar1.ContextMenuStrip.Items[2].Enabled = false;
              smartOutlookShortcutBar1.ContextMenuStrip.Items[4].Enabled = false;
            }
          }
        }
      }
    }

    /// ************************************************************************
    /// Routine: Form_Load_ProjectNames
    /// Description: This routine loads the project names from the database
    /// ************************************************************************
    private void Form_Load_ProjectNames()
    {
      // The cursor returns to default here only on failure; otherwise it is reset at the end of
      // Form_Setup_Data_Document, so a load is followed by that call.
      this.Cursor = Cursors.WaitCursor;

      try
      {
        // The table is replaced as a whole. On failure it becomes null and a warning is shown
        // instead of rethrowing.
        mdtProjectNames = Projects.GetNames();
      }
      catch (Exception ex)
      {
        mdtProjectNames = null;
        this.Cursor = Cursors.Default;
        DialogFunctions.ShowWarningMsg(this, "Error loading project details from database.\n\n" + ex.Message);
      }
    }

    /// <summary>
    /// Rebuilds the Projects group from mdtProjectNames, tagging each item with its project ID,
    /// then selects and bolds the item that matches mCurrentProjectID. It does nothing when either
    /// the table or the group is null.
    /// </summary>
    private void Form_Setup_Data_Project(bool expandGroup)
    {
      Font smartFont = smartOutlookShortcutBar1.Font;
      int projectID = 0;
      string projectName = "";
      int iSelectIndex = 0;
      bool bProjectSelected = false;
      bool bComplete = false;

      if (mdtProjectNames != null && grpProjects != null)
      {
        try
        {
          grpProjects.Items.Clear();
          foreach (System.Data.DataRow projectRow in mdtProjectNames.Rows)
          {
            projectName = projectRow[1].ToString();
            projectID = StringFunctions.GetInteger(projectRow[0].ToString());
            // A true value in column 2 picks the complete-project image.
            bComplete = StringFunctions.GetBoolean(projectRow[2].ToString());

            if (bComplete)
              grpProjects.Items.Add(projectName, (int)ImageListOutlook.ProjectComplete);
            else
              grpProjects.Items.Add(projectName, (int)ImageListOutlook.Project);

            // iSelectIndex counts the rows added so far, so it indexes the item just added.
            grpProjects.Items[iSelectIndex].Tag = projectID;

            // With no current project, the first row's ID becomes current. For example, current -1
            // with rows 7 and 9 gives 7, which is selected on the first pass.
            if (mCurrentProjectID <= 0)
            {
              mCurrentProjectID = projectID;
            }
            if (projectID == mCurrentProjectID)
            {
              grpProjects.Items[iSelectIndex].Select();
              bProjectSelected = true;

              if (expandGroup)
              {
                grpProjects.Expanded = true;
              }
            }
            iSelectIndex++;
          }

          // Reached when the current ID matches no row. For example, current 12 against rows 7 and
          // 9 falls back to the first item, 7; an empty table sets -1.
          if (!bProjectSelected)
          {
            if (grpProjects.Items.Count > 0)
            {
              mCurrentProjectID = StringFunctions.GetInteger(grpProjects.Items[0].Tag);
              grpProjects.Items[0].Select();
            }
            else
            {
              mCurrentProjectID = -1;
            }
            if (expandGroup)
            {
              grpProjects.Expanded = true;
            }
          }
        }
        catch (Exception ex)
        {
          DialogFunctions.ShowWarningMsg(this, "Error loading outlook bar control.\n\n" + ex.Message);
        }

        // Handlers are attached after the rebuild, and only to the new items because Clear removed
        // the old ones. The bold font marks the current project, which the click handlers later
        // read back.
        foreach (SmartItem x in grpProjects.Items)
        {
          x.Click += new Xceed.SmartUI.SmartItemClickEventHandler(onOutlookBar_ProjectItem_Click);
          if (StringFunctions.GetInteger(x.Tag) == mCurrentProjectID)
            x.Font = new Font(smartFont.FontFamily.Name, smartFont.Size, FontStyle.Bold);
          else
            x.Font = new Font(smartFont.FontFamily.Name, smartFont.Size, FontStyle.Regular);
        }
      }
    }

    /// <summary>
    /// Mirrors the Projects rebuild for the Documents group with the same rows and tags, but it
    /// never changes mCurrentProjectID and has no fallback selection when the ID matches no row.
    /// </summary>
    private void Form_Setup_Data_Document(bool expandGroup)
    {
      Font smartFont = smartOutlookShortcutBar1.Font;
      int projectID = 0;
      string projectName = "";
      int iSelectIndex = 0;

      if (mdtProjectNames != null)
      {
        try
        {
          grpDocuments.Items.Clear();
          foreach (System.Data.DataRow projectRow in mdtProjectNames.Rows)
          {
            projectName = projectRow[1].ToString();
            projectID = StringFunctions.GetInteger(projectRow[0].ToString());

            grpDocuments.Items.Add(projectName, (int)ImageListOutlook.Project);
            grpDocuments.Items[iSelectIndex].Tag = projectID;

            if (projectID == mCurrentProjectID)
            {
              grpDocuments.Items[iSelectIndex].Select();
              if (expandGroup)
              {
                grpDocuments.Expanded = true;
              }
            }
            iSelectIndex++;
          }
        }
        catch (Exception ex)
        {
          DialogFunctions.ShowWarningMsg(this, "Error loading outlook bar control.\n\n" + ex.Message);
        }

        foreach (SmartItem x in grpDocuments.Items)
        {
          x.Click += new Xceed.SmartUI.SmartItemClickEventHandler(onOutlookBar_DocumentItem_Click);
          if (StringFunctions.GetInteger(x.Tag) == mCurrentProjectID)
            x.Font = new Font(smartFont.FontFamily.Name, smartFont.Size, FontStyle.Bold);
          else
            x.Font = new Font(smartFont.FontFamily.Name, smartFont.Size, FontStyle.Regular);
        }
      }
      // Restores the cursor set by Form_Load_ProjectNames.
      this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Builds a single Timesheet item tagged 0 and sets the group's expanded state to the argument.
    /// </summary>
    private void Form_Setup_Data_Timesheet(bool expandGroup)
    {
      grpTimeSheets.Items.Clear();

      if (grpTimeSheets != null)
      {
        grpTimeSheets.Items.Add("TimeSheet", (int)ImageListOutlook.Timesheet);
        grpTimeSheets.Items[0].Tag = 0;
        foreach (SmartItem x in grpTimeSheets.Items)
        {
          x.Click += new Xceed.SmartUI.SmartItemClickEventHandler(onOutlookBar_TimesheetItem_Click);
        }
      }
      grpTimeSheets.Expanded = expandGroup;
    }


    /// <summary>
    /// Builds a single Common item tagged 0 and sets the group's expanded state to the argument.
    /// </summary>
    private void Form_Setup_Data_Common(bool expandGroup)
    {
      grpCommon.Items.Clear();

      if (grpCommon != null)
      {
        grpCommon.Items.Add("Documents", (int)ImageListOutlook.CommonDocument);
        grpCommon.Items[0].Tag = 0;
        foreach (SmartItem x in grpCommon.Items)
        {
          x.Click += new Xceed.SmartUI.SmartItemClickEventHandler(onOutlookBar_CommonItem_Click);
        }
      }
      grpCommon.Expanded = expandGroup;
    }

    // *** Events ***
    private void onOutlookBar_ProjectGroup_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      // Clicking the group of the view already shown only clears the status text; from another
      // view it acts as an item click, using the group's own event data.
      if (mFormViewControl != fMainViewControls.PM)
      {
        onOutlookBar_ProjectItem_Click(this, e);
      }
      else
      {
        Event_StatusBar_UpdateText("");
      }
    }

    private void onOutlookBar_DocumentGroup_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      if (mFormViewControl != fMainViewControls.DM)
      {
        onOutlookBar_DocumentItem_Click(this, e);
      }
      else
      {
        Event_StatusBar_UpdateText("");
      }
    }

    private void onOutlookBar_TimesheetGroup_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      if (mFormViewControl != fMainViewControls.TM)
      {
        onOutlookBar_TimesheetItem_Click(this, e);
      }
      else
      {
        Event_StatusBar_UpdateText("");
      }
    }

    private void onOutlookBar_CommonGroup_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      if (mFormViewControl != fMainViewControls.MA)
      {
        onOutlookBar_CommonItem_Click(this, e);
      }
      else
      {
        Event_StatusBar_UpdateText("");
      }
    }
    
    /// <summary>
    /// Switches to the project view and raises Event_Outlook_ProjChangeClick with the chosen or
    /// remembered ID.
    /// </summary>
    private void onOutlookBar_ProjectItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      Font smartFont = smartOutlookShortcutBar1.Font;
      mFormViewControl = fMainViewControls.PM;

      // set all
      if (e.Item.Tag != null)
      {
        // A tagged item is a project row: its ID becomes current and only that item is bolded.
        mCurrentProjectID = StringFunctions.GetInteger(e.Item.Tag);
        foreach (SmartItem x in grpProjects.Items)
        {
          if (StringFunctions.GetInteger(e.Item.Tag) == StringFunctions.GetInteger(x.Tag))
            x.Font = new Font(smartFont.FontFamily.Name, smartFont.Size, FontStyle.Bold);
          else
            x.Font = new Font(smartFont.FontFamily.Name, smartFont.Size, FontStyle.Regular);
        }

        Event_StatusBar_UpdateText("Project '"  + e.Item.Text + "'");
      }

      // An untagged item, such as a group forwarded from its Click handler, takes its project from
      // the bold item, so the last selection is kept. If no item is bold, the current ID stays
      // unchanged.
      if (e.Item.Tag == null)
      {
        foreach (SmartItem x in grpProjects.Items)
        {
          if (x.Font.Bold)
          {
            mCurrentProjectID = StringFunctions.GetInteger(x.Tag);
            Event_StatusBar_UpdateText("Project '" + x.Text + "'");
          }
        }
      }

      Event_Outlook_ProjChangeClick(mCurrentProjectID);
    }
    
    private void onOutlookBar_DocumentItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      Font smartFont = smartOutlookShortcutBar1.Font;
      int projectID = 0;
      // The document view keeps its own local ID and leaves mCurrentProjectID alone, so the
      // Projects and Documents selections can differ.
      mFormViewControl = fMainViewControls.DM;

      // set all
      if (e.Item.Tag != null)
      {
        projectID = StringFunctions.GetInteger(e.Item.Tag);
        foreach (SmartItem x in grpDocuments.Items)
        {
          if (StringFunctions.GetInteger(e.Item.Tag) == StringFunctions.GetInteger(x.Tag))
            x.Font = new Font(smartFont.FontFamily.Name, smartFont.Size, FontStyle.Bold);
          else
            x.Font = new Font(smartFont.FontFamily.Name, smartFont.Size, FontStyle.Regular);
        }

        Event_StatusBar_UpdateText("Project Documents '" + e.Item.Text + "'");
      }

      // As with projects, an untagged item falls back to the bold document item; if none is bold,
      // the event gets 0.
      if (e.Item.Tag == null)
      {
        foreach (SmartItem x in grpDocuments.Items)
        {
          if (x.Font.Bold)
          {
            projectID = StringFunctions.GetInteger(x.Tag);
            Event_StatusBar_UpdateText("Project Documents '" + x.Text + "'");
          }
        }
      }

      Event_Outlook_DocChangeClick(projectID);
    }

    void onOutlookBar_TimesheetItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      // Only the single Timesheet item is bolded. The event passes the current project ID, which
      // is whichever project was last chosen in Projects.
      Font smartFont = grpTimeSheets.Font;
      mFormViewControl = fMainViewControls.TM;

      grpTimeSheets.Items[0].Font = new Font(smartFont.FontFamily.Name, smartFont.Size, FontStyle.Bold);
      Event_StatusBar_UpdateText("Timesheet module");

      Event_Outlook_TimesheetClick(mCurrentProjectID);
    }

    void onOutlookBar_CommonItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      // The Common item is bolded using the Timesheet group's font, and the event also passes the
      // current project ID.
      Font smartFont = grpTimeSheets.Font;
      mFormViewControl = fMainViewControls.MA;

      grpCommon.Items[0].Font = new Font(smartFont.FontFamily.Name, smartFont.Size, FontStyle.Bold);
      Event_StatusBar_UpdateText("Common documents module");

      Event_Outlook_CommonClick(mCurrentProjectID);
    }

    /// *****************************************************************************
    /// Routine: onOutlook_Menu_NewClick
    /// Description: The new menu item has been selected - this routine raises
    /// the new project event
    /// *****************************************************************************
    protected void onOutlook_Menu_NewClick(object sender, System.EventArgs e)
    {
			Debug.WriteLine ("ctlOutlookBar: onOutlook_Menu_NewClick");
      // New has no project yet, so 0 is passed.
      this.Event_Outlook_ProjNewClick(0);
    }

    /// *****************************************************************************
    /// Routine: onOutlook_Menu_EditClick
    /// Description: The edit menu item has been selected - this routine raises
    /// the edit project event for the current project
    /// *****************************************************************************
    protected void onOutlook_Menu_EditClick(object sender, System.EventArgs e)
    {
			Debug.WriteLine ("ctlOutlookBar onOutlook_Menu_EditClick - project:" + this.mCurrentProjectID);
			// Passes mCurrentProjectID, which is -1 when no project exists; the menu update turns
			// Edit off in that case only while Projects is expanded.
			this.Event_Outlook_ProjEditClick (mCurrentProjectID);
    }

    /// ********************************************************************************
    /// Routine: onOutlook_Menu_DeleteClick(sender, e)
    /// Description: The delete menu item has been selected - this routine raises
    /// the delete project event for the current project
    /// ********************************************************************************
    protected void onOutlook_Menu_DeleteClick(object sender, System.EventArgs e)
    {
			Debug.WriteLine ("ctlOutlookBar onOutlook_Menu_DeleteClick - project:" + mCurrentProjectID);
			Event_Outlook_ProjDeleteClick (mCurrentProjectID);
    }

    protected void onOutlook_Menu_RefreshClick(object sender, System.EventArgs e)
    {
      Debug.WriteLine("onOutlook_Menu_RefreshClick");
      // Reloads the table and rebuilds the group for the current view.
      Form_Refresh();
    }

    private void smartOutlookShortcutBar1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      this.Form_Setup_OutlookBar_MenusUpdate();
    }
  } // end class ctlOutlookBar
} // end namespace
