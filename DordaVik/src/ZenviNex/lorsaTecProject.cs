/*
 * Keeps the settings of one project file and moves them to and from XML with XmlSerializer.
 * LoadData deserializes a whole temporary lorsaTecProject and copies chosen values into this
 * instance, while Name and Path come from the file path itself. SaveData writes every public field
 * and property of this instance back out. SequenceCount defaults to 5, both on construction and
 * when a loaded file holds 0.
 */
using System;
using System.Security;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
namespace ZenviNex
{

    public class lorsaTecProject
    {
        #region Variables

        // class code
        private const string ClassCode = "111";
        /// <summary>
        /// The default "1.0" is written as the SchemaVersion attribute and replaced by the file's
        /// value on load.
        /// </summary>
        private string mstrSchemaVersion = "1.0";

        #endregion

        #region Enums and Structures

        public struct ProjectGeneral
        {
            public string Name;
            public string Description;
            public string DateCreated;
            public string DateModified;
            public string LastHead;
            public string Reference;
            public bool IsProjectReference;
            public string Path;
        }

        /// <summary>
        /// Name and Path are written on save, but LoadData takes them from the file path, so stored
        /// values for these two are ignored.
        /// </summary>
        public ProjectGeneral General = new ProjectGeneral();

        public struct ProjectMode
        {
            public int SequenceEnabled;     //NOT USED
            public int SequenceCount;
        }

        public ProjectMode Mode = new ProjectMode();

        public struct ProjectDisplay
        {
            public int GroupSequenceMode;
        }

        public ProjectDisplay Display = new ProjectDisplay();

        #endregion

        #region General Methods

        public bool LoadData(string  Path)
        {
            FileStream objFS;
            XmlReader objXmlReader;
            System.Xml.Serialization.XmlSerializer objXmlSerializer = new XmlSerializer(typeof(lorsaTecProject));
            lorsaTecProject objProject;

            try
            {
                objFS = new FileStream(Path, FileMode.Open);
                XmlTextReader objTextReader = new System.Xml.XmlTextReader(objFS);
                // Prohibiting DTDs and clearing the resolver stops the reader from processing a
                // DTD or fetching external resources during deserialization.
                objTextReader.DtdProcessing = DtdProcessing.Prohibit;
                objTextReader.XmlResolver = null;
                objXmlReader = objTextReader;
                // The serializer builds the new object through the parameterless constructor, so
                // its SequenceCount starts at 5 and keeps it when the file omits that element.
                objProject = (lorsaTecProject)objXmlSerializer.Deserialize(objXmlReader);

                mstrSchemaVersion = objProject.SchemaVersion;
                General.DateCreated = objProject.General.DateCreated;
                General.DateModified = objProject.General.DateModified;
                General.Description = objProject.General.Description;
                General.LastHead = objProject.General.LastHead;
                // A path ending in "dir\proj.gtp" gives Name "proj" and Path "dir".
                General.Name = System.IO.Path.GetFileNameWithoutExtension(Path);
                General.Path = System.IO.Path.GetDirectoryName(Path);
                General.Reference = objProject.General.Reference;
                General.IsProjectReference = objProject.General.IsProjectReference;
                Display.GroupSequenceMode = objProject.Display.GroupSequenceMode;
                Mode.SequenceEnabled = objProject.Mode.SequenceEnabled;

                // A stored 0 is treated as unset and replaced by 5.
                if (objProject.Mode.SequenceCount == 0)
                {
                    objProject.Mode.SequenceCount = 5;
                }

                Mode.SequenceCount = objProject.Mode.SequenceCount;

                objFS.Close();

                return true;

            }
            catch(Exception)
            {
                // Any failure, including a missing file or malformed XML, shows a message and
                // returns false; values copied before the failure keep their new contents.
                MessageBox.Show("Error in Project LoadData");
                return false;
            }

        }

        public void SaveData()
        {
            // Rebuilds the file name from General: Path "dir" and Name "proj" give "dir\proj.gtp",
            // the form LoadData splits apart.
            string strPath = General.Path + @"\" + General.Name + ".gtp";
            SaveData(strPath);
        }

        public void SaveData(string PathAndFile)
        {
            // File.Create replaces an existing file of that name.
            FileStream objFs = System.IO.File.Create(PathAndFile);
            // Uses the runtime type of this instance for the serializer.
            XmlSerializer x = new XmlSerializer(this.GetType());
            x.Serialize(objFs, this);
            objFs.Close();
        }

        /// <summary>
        /// Written as an attribute of the root element rather than as a child element.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string SchemaVersion
        {
            get { return mstrSchemaVersion; }
            set { mstrSchemaVersion = value; }
        }

        public lorsaTecProject()
        {
            // Same default that LoadData applies to a stored 0.
            Mode.SequenceCount = 5;
        }

        #endregion
    }
}
