/*
 * Copies the English text of string tables to and from XML by reflection. The DBDump constructor
 * reads a table's rowNames array and Rows list and pairs each name with that row's _English field
 * as a RowDump. Dump serializes that snapshot to a file named after the given string plus .xml.
 * Load runs the reverse: it deserializes a file, then walks the live table's Rows and writes back
 * the text whose id matches the row name at the same index. Both paths rely on rowNames[i] naming
 * Rows[i].
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Xml.Serialization;
using Google2u;

namespace SoRLoader
{
    [Serializable]
    public class DBDump<T,K> {

        [XmlAttribute]
        public string name;

        public List<RowDump> rows;

        /// <summary>
        /// XmlSerializer needs this parameterless constructor and the public fields to rebuild an
        /// instance; name is written as an attribute of the root element.
        /// </summary>
        public DBDump () {
            rows = new List<RowDump> ();
        }

        public DBDump (T db, string name) {
            this.name = name;
            rows = new List<RowDump> ();

            // get row names first
            string[] rowNames = GetInstanceField (typeof (T), db, "rowNames") as string[];

            // rows are K datatype rather than object
            List<K> rowList = GetInstanceField (typeof (T), db, "Rows") as List<K>;

            // Write row IDs and texts to lists
            for (int i = 0; i < rowNames.Length; i++) {
                // The same index i is used in both collections, so Rows must hold at least as many
                // entries as rowNames; names ["a","b"] give two RowDumps, a with the text of
                // Rows[0].
                string text = GetInstanceField (typeof (K), rowList [i], "_English") as string;
                rows.Add (new RowDump (rowNames [i], text));
            }

        }

        public static void Dump(T db, string s) {

            Console.WriteLine ("Dumping: " + s);
            XmlSerializer xs = new XmlSerializer (typeof (DBDump<T,K>));
            DBDump<T,K> dump = new DBDump<T, K> (db, s);
            // File.Create overwrites any existing file of that name, and the path is taken
            // relative to the working directory.
            using (FileStream fs = File.Create (s + ".xml")) {
                xs.Serialize (fs, dump);
            }
        }

        public static void Load(T db, string path) {

            Console.WriteLine ("Loading: " + path);
            XmlSerializer xr = new XmlSerializer (typeof(DBDump<T,K>));
            DBDump<T,K> dump;
            using (FileStream fs = File.Open(path, FileMode.Open)) {
                dump = xr.Deserialize(fs) as DBDump<T,K>;
            }

            List<K> rows = GetInstanceField (typeof (T), db, "Rows") as List<K>;
            string[] rowNames = GetInstanceField (typeof (T), db, "rowNames") as string[];

            // each row takes the text saved under its id; a row the file lacks keeps its text
            for (int i = 0; i < rows.Count; i++) {
                // Find is a linear search by id, so every row scans the whole dump, and with
                // duplicate ids the first match wins.
                RowDump row = dump.rows.Find (r => r.id == rowNames [i]);
                if (row != null)
                    SetInstanceField (typeof (K), rows [i], "_English", row.text);
            }
        }

        // get inaccessible fields via reflection
        static object GetInstanceField (Type type, object instance, string fieldName) {
            // Static is included so the same lookup works for instance or static fields; for a
            // static field GetValue ignores the instance.
            BindingFlags bindFlags = BindingFlags.Instance
                | BindingFlags.Public | BindingFlags.NonPublic
                | BindingFlags.Static;

            return type.GetField (fieldName, bindFlags).GetValue (instance);
        }

        static void SetInstanceField (Type type, object instance, string fieldName, object value) {
            BindingFlags bindFlags = BindingFlags.Instance
                | BindingFlags.Public | BindingFlags.NonPublic
                | BindingFlags.Static;

            type.GetField (fieldName, bindFlags).SetValue (instance, value);
        }

    }

    [Serializable]
    public class RowDump {

        [XmlAttribute]
        public string id;

        public string text;

        public RowDump() {   }

        public RowDump(string id, string text) {
            this.id = id;
            this.text = text;
        }
    }
}
