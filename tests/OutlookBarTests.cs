// Each job of ../shared/JOBS.md through ctlOutlookBar as a host joins it, on the PostgreSQL database
// that .ci/run makes from src/Projects.sql; then the rules that the jobs rest on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using dalreTec;
using Npgsql;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls.OutlookShortcutBar;
using Xunit;
using zenlatroFunctions;
using zenlatroObject;

/// <summary>
/// xUnit builds a new instance for each test, so the constructor reseeds the table every time, and
/// Dispose releases that test's control.
/// </summary>
public class OutlookBarTests : IDisposable
{
  // Rows in name order: Airport (ID 2, complete), Bridge (ID 1), Library (ID 3).
  private ctlOutlookBar control;
  /// <summary>
  /// The control's first child, set by Display; tests drive clicks and read groups through it.
  /// </summary>
  private SmartOutlookShortcutBar bar;
  /// <summary>
  /// Each raised event is recorded as its label, a space and the ID, in the order raised.
  /// </summary>
  private readonly List<string> raised = new List<string>();
  private string status;

  public OutlookBarTests()
  {
    // RESTART IDENTITY numbers rows in insert order, so Bridge is 1, Airport 2 and Library 3. Name
    // order then differs from ID order, which lets Tag checks tell IDs from positions.
    Sql("TRUNCATE projects RESTART IDENTITY; INSERT INTO projects (project_name, project_complete) " +
        "VALUES ('Bridge', false), ('Airport', true), ('Library', false)");
  }

  public void Dispose()
  {
    // The control is still null if a test fails before Display, hence the null check.
    control?.Dispose();
  }

  private static void Sql(string sql)
  {
    using (NpgsqlConnection connection = new NpgsqlConnection(AppSetting.ConnectionString))
    {
      connection.Open();
      new NpgsqlCommand(sql, connection).ExecuteNonQuery();
    }
  }

  /// <summary>
  /// AppResource is static, so it is set before the control is built. Handlers are attached and any
  /// preset project is applied before Form_Display. A currentProject of 0 leaves the control to
  /// choose its own current project.
  /// </summary>
  private void Display(bool taskUser = true, int security = 50, int currentProject = 0)
  {
    AppResource.RES_IS_TASKUSER = taskUser;
    AppResource.SECURITY_UID = security;
    control = new ctlOutlookBar();
    control.Event_StatusBar_UpdateText += text => status = text;
    control.Event_Outlook_ProjEditClick += id => raised.Add("Edit " + id);
    control.Event_Outlook_ProjNewClick += id => raised.Add("New " + id);
    control.Event_Outlook_ProjDeleteClick += id => raised.Add("Delete " + id);
    control.Event_Outlook_ProjChangeClick += id => raised.Add("Project " + id);
    control.Event_Outlook_DocChangeClick += id => raised.Add("Documents " + id);
    control.Event_Outlook_TimesheetClick += id => raised.Add("Timesheet " + id);
    control.Event_Outlook_CommonClick += id => raised.Add("Common " + id);
    if (currentProject != 0)
      control.Form_CurrentProjID = currentProject;
    control.Form_Display();
    bar = (SmartOutlookShortcutBar)control.Controls[0];
  }

  private Group Group(string text)
  {
    // Single throws when the group is missing or duplicated, which fails the test.
    return bar.Items.Cast<Group>().Single(g => g.Text == text);
  }

  /// <summary>A left click on a group's header, or on its item at the index, through the bar's own click path.</summary>
  private void Click(string groupText, int itemIndex = -1)
  {
    // Counts rows of 24 pixels above the target, matching the bar's row height. After Display,
    // Projects is open with 3 items, so Click("Documents", 2) finds row 4. That gives (4 + 1 + 2)
    // * 24 + 12 = 180, the middle of row 7. An itemIndex of -1 lands on the header itself.
    int row = 0;
    foreach (Group g in bar.Items)
    {
      if (g.Text == groupText)
        break;
      row += 1 + (g.Expanded ? g.Items.Count : 0);
    }
    MouseEvent("OnMouseClick", MouseButtons.Left, (row + 1 + itemIndex) * 24 + 12);
  }

  private void MouseEvent(string name, MouseButtons button, int y)
  {
    // OnMouseClick and OnMouseDown are protected, so reflection calls them; the bar's own handlers
    // then run as for a real mouse event.
    typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance)
      .Invoke(bar, new object[] { new MouseEventArgs(button, 1, 10, y, 0) });
  }

  private static string Bold(Group g)
  {
    // The control marks a group's current item with a bold font. The result is "" when no item is
    // bold.
    return string.Join(",", g.Items.Cast<SmartItem>().Where(x => x.Font.Bold).Select(x => x.Text));
  }

  private bool[] MenuEnabled()
  {
    ToolStripItemCollection menu = bar.ContextMenuStrip.Items;
    // Indexes 0, 2 and 4 are Edit, New and Delete; 1, 3 and 5 are separators.
    return new[] { menu[0].Enabled, menu[2].Enabled, menu[4].Enabled };
  }

  [Fact]
  public void Job1_DisplayForTaskUser()
  {
    Display();

    Assert.Equal(new[] { "Projects", "Timesheet", "Documents", "Common" }, bar.Items.Cast<SmartItem>().Select(g => g.Text));
    foreach (string groupText in new[] { "Projects", "Documents" })
    {
      Assert.Equal(new[] { "Airport", "Bridge", "Library" }, Group(groupText).Items.Cast<SmartItem>().Select(x => x.Text));
      Assert.Equal(new object[] { 2, 1, 3 }, Group(groupText).Items.Cast<SmartItem>().Select(x => x.Tag));
      Assert.Equal("Airport", Bold(Group(groupText)));
    }
    FieldInfo imageIndex = typeof(SmartItem).GetField("imageIndex", BindingFlags.NonPublic | BindingFlags.Instance);
    // imageIndex is internal to the item, so it is read by reflection. The complete project,
    // Airport, expects image 3, the others 0.
    Assert.Equal(new object[] { 3, 0, 0 }, Group("Projects").Items.Cast<SmartItem>().Select(x => imageIndex.GetValue(x)));
    Assert.True(Group("Projects").Expanded);
    // With no preset project, the first row in name order, Airport (ID 2), becomes current.
    Assert.Equal(2, control.Form_CurrentProjID);
    Assert.Equal(new[] { "Edit Project...", "-", "New Project...", "-", "Delete Project...", "-", "Refresh" },
      bar.ContextMenuStrip.Items.Cast<ToolStripItem>().Select(x => x is ToolStripSeparator ? "-" : x.Text));
    Assert.Equal(new[] { true, true, true }, MenuEnabled());
  }

  [Fact]
  public void Job1_MenuRestrictedBelowSecurity50()
  {
    // 49 is one below the security level at which Job1 sees every menu item enabled.
    Display(security: 49);
    Assert.Equal(new[] { false, false, false }, MenuEnabled());
  }

  [Fact]
  public void Job2_DisplayForOtherUser()
  {
    Display(taskUser: false);
    Assert.Equal(new[] { "Timesheet", "Documents", "Common" }, bar.Items.Cast<SmartItem>().Select(g => g.Text));
    // Without the Projects group, Timesheet is the group left expanded.
    Assert.True(Group("Timesheet").Expanded);
    Assert.False(Group("Documents").Expanded);
  }

  [Fact]
  public void Job3_ChooseProject()
  {
    Display();
    Click("Projects", 2);
    Assert.Equal("Library", Bold(Group("Projects")));
    Assert.Equal("Project 'Library'", status);
    Assert.Equal(new[] { "Project 3" }, raised);
    Assert.Equal(3, control.Form_CurrentProjID);
  }

  [Fact]
  public void Job4_OpenProjectDocuments()
  {
    Display();
    // The first click opens Documents. Choosing Library there raises Documents 3, but the current
    // project stays 2.
    Click("Documents");
    Click("Documents", 2);
    Assert.Equal("Library", Bold(Group("Documents")));
    Assert.Equal("Project Documents 'Library'", status);
    Assert.Equal("Documents 3", raised.Last());
    Assert.Equal(2, control.Form_CurrentProjID);
  }

  [Fact]
  public void Job5_OpenTimesheet()
  {
    Display(currentProject: 3);
    Click("Timesheet");
    Click("Timesheet", 0);
    Assert.Equal("Timesheet module", status);
    // Both the header click and the item click raise the preset project 3.
    Assert.Equal(new[] { "Timesheet 3", "Timesheet 3" }, raised);
  }

  [Fact]
  public void Job6_OpenCommonDocuments()
  {
    Display(currentProject: 3);
    Click("Common");
    Click("Common", 0);
    Assert.Equal("Common documents module", status);
    Assert.Equal(new[] { "Common 3", "Common 3" }, raised);
  }

  [Fact]
  public void Job7_SwitchViewWithGroupHeader()
  {
    Display();
    Click("Projects", 2);
    Click("Documents");
    Assert.True(Group("Documents").Expanded);
    Assert.False(Group("Projects").Expanded);
    Assert.Equal("Project Documents 'Airport'", status);
    // Switching to Documents reports that group's own bold item, Airport, not the Library chosen
    // under Projects.
    Assert.Equal("Documents 2", raised.Last());

    Click("Documents");
    // A second click on the already open header sets an empty status and raises nothing.
    Assert.Equal("", status);

    Click("Projects");
    Assert.True(Group("Projects").Expanded);
    Assert.Equal("Project 'Library'", status);
    Assert.Equal(new[] { "Project 3", "Documents 2", "Project 3" }, raised);
  }

  [Fact]
  public void Job8_ProjectMenu()
  {
    Display();
    Click("Documents");
    // y = 300 lies below all seven rows (168 pixels), so the expected enablement comes from the
    // expanded group, not from a row under the cursor.
    MouseEvent("OnMouseDown", MouseButtons.Right, 300);
    Assert.Equal(new[] { false, false, false }, MenuEnabled());
    Click("Projects");
    MouseEvent("OnMouseDown", MouseButtons.Right, 300);
    Assert.Equal(new[] { true, true, true }, MenuEnabled());

    raised.Clear();
    foreach (int index in new[] { 0, 2, 4 })
      bar.ContextMenuStrip.Items[index].PerformClick();
    // New raises 0; Edit and Delete raise the current project, 2.
    Assert.Equal(new[] { "Edit 2", "New 0", "Delete 2" }, raised);
  }

  [Fact]
  public void Job9_RefreshFromMenu()
  {
    Display();
    Sql("UPDATE projects SET project_name = 'Bridge 2' WHERE project_id = 1; INSERT INTO projects (project_name) VALUES ('Canal')");
    // Item 6 is Refresh; the bold choice is expected to stay on Airport.
    bar.ContextMenuStrip.Items[6].PerformClick();
    Assert.Equal(new[] { "Airport", "Bridge 2", "Canal", "Library" }, Group("Projects").Items.Cast<SmartItem>().Select(x => x.Text));
    Assert.Equal(4, Group("Documents").Items.Count);
    Assert.Equal("Airport", Bold(Group("Projects")));
  }

  [Fact]
  public void Job10_AfterHostAddsOrEditsProject()
  {
    Display();
    Sql("INSERT INTO projects (project_name) VALUES ('Canal')");
    // The new ID 4 becomes the bold item in both groups. An unknown ID (99) falls back to Airport
    // and current project 2.
    control.Form_OutlookBar_NewProject(4);
    Assert.Equal("Canal", Bold(Group("Projects")));
    Assert.Equal("Canal", Bold(Group("Documents")));

    control.Form_OutlookBar_EditProject(99);
    Assert.Equal("Airport", Bold(Group("Projects")));
    Assert.Equal(2, control.Form_CurrentProjID);
  }

  [Fact]
  public void Job11_PreselectProject()
  {
    Display(currentProject: 3);
    Assert.Equal("Library", Bold(Group("Projects")));

    control.Form_CurrentProjID = 1;
    // Form_Refresh is expected to reapply a current project set after display.
    control.Form_Refresh();
    Assert.Equal("Bridge", Bold(Group("Projects")));
    Assert.Equal("Bridge", Bold(Group("Documents")));
  }

  [Fact]
  public void Job12_DatabaseCannotBeRead()
  {
    string warning = null;
    // The warning box blocks Display, so a forms timer polls every 100 ms for a form titled
    // "Warning", records its string fields and closes it so Display can return.
    Timer closer = new Timer { Interval = 100 };
    closer.Tick += (sender, e) =>
    {
      Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Warning");
      if (box == null)
        return;
      warning = string.Join("\n", box.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
        .Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(box)));
      box.Close();
    };
    closer.Start();
    // Renaming the table makes the project query fail. The finally block renames it back even if
    // Display throws, so later tests find the table.
    Sql("ALTER TABLE projects RENAME TO projects_hidden");
    try
    {
      Display();
    }
    finally
    {
      closer.Dispose();
      Sql("ALTER TABLE projects_hidden RENAME TO projects");
    }
    Assert.Contains("Error loading project details from database.\n\n", warning);
    Assert.Contains("projects", warning);
    // After the failure, the Projects group is expected empty and the cursor back to default.
    Assert.Equal(0, Group("Projects").Items.Count);
    Assert.Equal(Cursors.Default, control.Cursor);
  }

  [Fact]
  public void Job13_ResizeFillsControl()
  {
    Display();
    control.Size = new System.Drawing.Size(150, 420);
    Assert.Equal(control.Size, bar.Size);
  }

  [Fact]
  public void CurrentProject_EmptyTableGivesMinusOne()
  {
    Sql("TRUNCATE projects");
    Display();
    // An empty table gives -1, not the 0 that Display treats as unset.
    Assert.Equal(-1, control.Form_CurrentProjID);
    Assert.Equal(0, Group("Projects").Items.Count);
  }

  /// <summary>
  /// Rows: a task user at security 40 with Projects open expects Edit and Delete only. At 50 with
  /// an empty table, New only. A non-task user with Common open, none.
  /// </summary>
  [Theory]
  [InlineData(true, 40, false, "Projects", true, false, true)]
  [InlineData(true, 50, true, "Projects", false, true, false)]
  [InlineData(false, 50, false, "Common", false, false, false)]
  public void MenuEnablement_OnMousePress(bool taskUser, int security, bool emptyTable, string groupText,
    bool edit, bool add, bool delete)
  {
    if (emptyTable)
      Sql("TRUNCATE projects");
    Display(taskUser, security);
    Group(groupText).Expanded = true;
    MouseEvent("OnMouseDown", MouseButtons.Right, 300);
    Assert.Equal(new[] { edit, add, delete }, MenuEnabled());
  }

  [Theory]
  [InlineData("Documents", "Documents", 4, 4)]
  [InlineData("Timesheet", "Projects", 3, 3)]
  [InlineData("Common", "Common", 3, 3)]
  public void Refresh_RebuildsGroupOfLastView(string viewGroup, string expanded, int projects, int documents)
  {
    Display();
    Click(viewGroup);
    // Projects is forced open after the view click. The expected counts of 4 show which groups
    // Form_Refresh rebuilds, and 3 which it leaves unread.
    Group("Projects").Expanded = true;
    Sql("INSERT INTO projects (project_name) VALUES ('Canal')");
    control.Form_Refresh();
    Assert.True(Group(expanded).Expanded);
    Assert.Equal(projects, Group("Projects").Items.Count);
    Assert.Equal(documents, Group("Documents").Items.Count);
  }

  [Fact]
  public void StringFunctions_ReadTheValuesTheControlHandsThem()
  {
    Assert.Equal(7, StringFunctions.GetInteger("7"));
    Assert.Equal(7, StringFunctions.GetInteger((object)7));
    // Null and non-numeric text both give 0, as does the empty string for GetBoolean.
    Assert.Equal(0, StringFunctions.GetInteger(null));
    Assert.Equal(0, StringFunctions.GetInteger("seven"));
    Assert.True(StringFunctions.GetBoolean(true.ToString()));
    Assert.False(StringFunctions.GetBoolean(false.ToString()));
    Assert.False(StringFunctions.GetBoolean(""));
  }
}
