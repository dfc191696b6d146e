/*
 * Stores and loads configuration objects as JSON text files under the local application-data
 * folder for the config services. Both methods build the path from LocalApplicationData, then the
 * AppDataFolderName app setting, then the given subfolder, then the file name, and they create any
 * missing folders. As a result, a Write is seen by a later Read that uses the same names.
 */
using ServiceStack.Text;
using System;
using System.Configuration;
using System.IO;

namespace Quadavex.LiveArc.Services
{
    public static class ServicesIO
    {
        /// <summary>
        /// Returns the stored object. If the file is missing, it first writes defaultObject to it,
        /// so the first call creates the file and returns a JSON round trip of the default.
        /// </summary>
        public static T Read<T>(string fileName, string appDataSubFolderName, T defaultObject)
        {

            string subFolderName = ConfigurationManager.AppSettings["AppDataFolderName"];

            string myAppFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), subFolderName);
            myAppFolderPath = Path.Combine(myAppFolderPath, appDataSubFolderName);

            string fileFullPath = Path.Combine(myAppFolderPath, fileName);

            if (!Directory.Exists(myAppFolderPath))
            {
                Directory.CreateDirectory(myAppFolderPath);
            }

            if (!File.Exists(fileFullPath))
            {
                string jsonObject = JsonSerializer.SerializeToString(defaultObject);

                using (StreamWriter sw = new StreamWriter(fileFullPath))
                {
                    sw.Write(jsonObject);
                }
            }

            using (StreamReader sr = new StreamReader(fileFullPath))
            {
                return JsonSerializer.DeserializeFromString<T>(sr.ReadToEnd());                
            }
        }

        public static void Write<T>(string fileName, string appDataSubFolderName, T saveObject)
        {

            string subFolderName = ConfigurationManager.AppSettings["AppDataFolderName"];

            string myAppFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), subFolderName);
            myAppFolderPath = Path.Combine(myAppFolderPath, appDataSubFolderName);

            if (!Directory.Exists(myAppFolderPath))
            {
                Directory.CreateDirectory(myAppFolderPath);
            }

            string fileFullPath = Path.Combine(myAppFolderPath, fileName);
            string jsonObject = JsonSerializer.SerializeToString(saveObject);
            // Opening a StreamWriter on an existing path replaces that file, so each call
            // overwrites the whole object.
            using (StreamWriter sw = new StreamWriter(fileFullPath))
            {
                sw.Write(jsonObject);
                sw.Close();
            }
        }
    }
}
