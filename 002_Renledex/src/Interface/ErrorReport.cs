/*
 * Tests whether a project object survives a BinaryFormatter round trip in memory. The result is
 * used as a yes-or-no answer on whether it can be saved.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;

namespace Renledex.Interface
{
    [Serializable()]
    public partial class ErrorReport
    {
        public object projectFile;

        /// <summary>
        /// Determines of the project can save and with the current build
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="project"></param>
        /// <returns></returns>
        public bool CanSave<T>(T project)
        {
            if (project == null)
            {
                return false;
            }

            try
            {
                using (var ms = new MemoryStream())
                {
                    var bf = new BinaryFormatter();
                    // The object is serialized and then read back as T. The copy is discarded; any
                    // exception, such as a type that is not serializable or a failed cast, makes
                    // the result false.
                    bf.Serialize(ms, project);
                    ms.Position = 0;
                    var tmp = (T)bf.Deserialize(ms);
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
    }
}
