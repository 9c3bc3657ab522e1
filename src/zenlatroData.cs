using System.Data;
using Npgsql;
using zenlatroObject;

namespace zenlatroData
{
  public class Projects
  {
    /// <summary>
    /// The project rows in name order: column 0 the ID, 1 the name, 2 whether it is complete.
    /// </summary>
    public static DataTable GetNames()
    {
      DataTable projectNames = new DataTable();
      using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(
        "SELECT project_id, project_name, project_complete FROM projects ORDER BY project_name", AppSetting.ConnectionString))
      {
        adapter.Fill(projectNames);
      }
      return projectNames;
    }
  }
}
