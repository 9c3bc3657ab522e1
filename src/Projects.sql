-- The database's one table: the project rows that zenlatroData.Projects.GetNames reads.
CREATE TABLE projects (
  project_id serial PRIMARY KEY,
  project_name text NOT NULL,
  project_complete boolean NOT NULL DEFAULT false
);
