/*
 * Builds the list of startup projects. It creates the startup-files folder under Documents if it
 * is missing, then loads each ".etc" file there with CulvertProject.ReadFromFile, skipping files
 * that return null. If nothing loaded, it adds one new default project. Each call appends to the
 * existing list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace SolmeVan
{
  public class StartUpButton : Renledex.Entity.StaticEntity
  {
    private List<CulvertProject> culvertProjects = new List<CulvertProject>();
    public List<CulvertProject> CulvertProjects
    {
      get { return culvertProjects; }
      set { culvertProjects = value; }
    }

    public void ReadListFromDisk()
    {
      string defaultPath = Path.Combine(
              Environment.GetFolderPath(Environment.SpecialFolder.Personal),
              "Renledex Software\\Renledex Culvert\\StartUp Files");

      if (!Directory.Exists(defaultPath))
        Directory.CreateDirectory(defaultPath);

      string[] fileNames = Directory.GetFiles(defaultPath);

      // loop through all the files in the current directory.
      foreach (string s in fileNames)
      {
        // string.Compare is case-sensitive, so ".ETC" and ".etcx" files are not loaded.
        if (string.Compare(Path.GetExtension(s), ".etc") == 0)
        {
          CulvertProject tempData = CulvertProject.ReadFromFile(s);

          if (tempData != null)
          {
            culvertProjects.Add(tempData);
          }
        }
      }

      if (culvertProjects.Count() == 0)
      {
        CulvertProject newData = new CulvertProject();
        culvertProjects.Add(newData);
      }

    }
  }
}
