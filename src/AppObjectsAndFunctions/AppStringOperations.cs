using System.Collections;
using System.IO;

namespace AppObjectsAndFunctions
{
    public class AppStringOperations
    {
        /// <summary>
        /// Reads KEY SEPARATOR VALUE lines into a Hashtable, split at the first separator and
        /// both sides trimmed. Lines without the separator are skipped. Returns null when the file
        /// cannot be read.
        /// </summary>
        public Hashtable ReadPropertiesFromFileInHashTable(string path, string separator)
        {
            string[] lines;
            try
            {
                lines = File.ReadAllLines(path);
            }
            catch
            {
                return null;
            }

            Hashtable result = new Hashtable();
            foreach (string line in lines)
            {
                int index = line.IndexOf(separator);
                if (index >= 0)
                {
                    result[line.Substring(0, index).Trim()] = line.Substring(index + separator.Length).Trim();
                }
            }
            return result;
        }
    }
}
