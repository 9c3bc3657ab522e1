namespace zenlatroTypes
{
  /// <summary>
  /// The views of the main form: projects, project documents, timesheet and common documents.
  /// </summary>
  public enum fMainViewControls
  {
    PM,
    DM,
    TM,
    MA,
  }
}
