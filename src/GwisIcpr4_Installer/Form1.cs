/*
 * A Windows Forms installer that finds an ArcGIS Pro Python site-packages folder, unpacks a zip
 * that sits next to the executable, and copies its files into a GWIS_21 subfolder of
 * site-packages. The constructor calls findPath to fill PythonDir and InstallDir, and the folder
 * picker can replace both. The decompress handler removes any old InstallDir, extracts the zip
 * into a GWIS_21 folder beside the executable, writes a GWIS.pth file and records each entry name
 * in sourceFileList. The copy handler then copies those names from Source_Directory to InstallDir,
 * so the two buttons must run in that order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

namespace GwisIcpr4_Installer {
    public partial class Form1 : Form {
        /// <summary>
        /// The constructor replaces both defaults with findPath's result, and InstallDir becomes
        /// the GWIS_21 subfolder of that result.
        /// </summary>
        private string PythonDir = @"C:\Program Files\ArcGIS\Pro\bin\Python\envs\arcgispro-py3\Lib\site-packages";
        private string InstallDir = @"C:\Program Files\ArcGIS\Pro\bin\Python\envs\arcgispro-py3\Lib\site-packages";
        /// <summary>
        /// Set by the decompress handler to the extraction folder beside the executable, and read
        /// by the copy handler to locate the files.
        /// </summary>
        private string Source_Directory = "";
        private string appDirectory = "";
        private string setupFile = "";
        /// <summary>
        /// Holds archive entry names relative to the extraction root. The list is never cleared, so
        /// repeating decompression appends the same names again, and the copy then overwrites them.
        /// </summary>
        private List<string> sourceFileList = new List<string>();
        private bool isPro = true;

        public Form1() {
            InitializeComponent();
            bool foundSite = false;
            // findPath returns the site-packages path, or "" with foundSite false when no ArcGIS
            // Pro Python folder is found.
            string pyDir = findPath(ref foundSite, ref isPro);
            isPro = true;
            if (isPro) {
                this.checkBox_Pro.Checked = true;
            }

            PythonDir = pyDir;
            // When nothing was found, pyDir is empty and InstallDir becomes the relative
            // "GWIS_21". The decompress button stays disabled until the picker replaces both
            // paths.
            InstallDir = Path.Combine(pyDir, "GWIS_21");
            textBox1.Text = pyDir;

            string message = "Administration Rights are Required to Successfully Install These Tools.";
            message += Environment.NewLine;
            message += Environment.NewLine;
            message = message + "First Select the ArcGIS " + "\"" + "site-packages" + "\"" + " directory" + Environment.NewLine +
                "where the Stormwise library needs to be installed.";
            message += Environment.NewLine;
            // The decompress button is enabled only after successful detection; otherwise the user
            // has to pick a folder first.
            if (foundSite) {
                message += Environment.NewLine;
                message = message + "Current directory found is: " + Environment.NewLine + pyDir;
                this.button_Install_A.Enabled = true;
            }
            this.richTextBox1.Text = message;
        }

        private void button_PythonPicker_Click(object sender, EventArgs e) {
            FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
            // Cancelling the dialog leaves the paths and the button state unchanged.
            DialogResult result = folderBrowserDialog1.ShowDialog();
            if (result == DialogResult.OK) {
                PythonDir = folderBrowserDialog1.SelectedPath;
                InstallDir = Path.Combine(PythonDir, "GWIS_21");
                textBox1.Text = PythonDir;
                this.button_Install_A.Enabled = true;
            }
            folderBrowserDialog1.Dispose();
        }

        private void button_Install_Click(object sender, EventArgs e) {
            // Removes any previous installation first. A failed delete stops the handler before
            // the zip, the .pth file or the extraction folder is touched.
            if (Directory.Exists(InstallDir)) {
                try {
                    Directory.Delete(InstallDir, true);
                } catch {
                    MessageBox.Show("Error Removing Directory: " + InstallDir + Environment.NewLine +
                        "Remove manually and re-run this Installer.", "Directory Delete Error");
                    return;
                }
            }

            string appPath = Application.ExecutablePath;
            string pth = "";
            // Finds the last separator and keeps the text before it. For "C:\Tools\Setup.exe" the
            // separator is found at index 8, ik drops to 7, and characters 0..7 give "C:\Tools"
            // without a trailing separator.
            int ik = appPath.Length - 1;
            for (; ik > 0; ik--) {
                if (appPath[ik] == Path.DirectorySeparatorChar) {
                    break;
                }
            }
            ik--;
            for (int ij = 0; ij <= ik; ij++) {
                pth += appPath[ij].ToString();
            }
            appDirectory = pth;

            pth = Path.Combine(pth, "GWIS_21.zip");
            if (!File.Exists(pth)) {
                MessageBox.Show("GWIS_21.zip Not Found in Installer Directory", "Error");
                return;
            }
            // The extraction folder is emptied beforehand because ExtractToFile without overwrite
            // throws when a target file already exists.
            string extractDir = Path.Combine(appDirectory, "GWIS_21");
            if (Directory.Exists(extractDir)) {
                try {
                    Directory.Delete(extractDir, true);
                } catch {
                    MessageBox.Show("Error Removing Directory: " + extractDir + Environment.NewLine +
                        "Remove manually and re-run this Installer.", "Directory Delete Error");
                    return;
                }
            }
            Directory.CreateDirectory(extractDir);
            Source_Directory = extractDir;

            // Python's site module runs lines in a .pth file that start with "import", so this
            // line appends InstallDir to sys.path at interpreter startup. The r"..." raw string
            // keeps the Windows backslashes literal. The file is written before extraction, so it
            // remains even if extraction fails.
            setupFile = Path.Combine(PythonDir, "GWIS.pth");
            StreamWriter sw = File.CreateText(setupFile);
            sw.WriteLine("import sys;d=r\"" + InstallDir + "\";sys.path.append(d)");
            sw.Close();

            if (File.Exists(pth)) {
                try {
                    // The trailing separator makes the prefix check reject a sibling such as
                    // "...\GWIS_21x". Any entry that resolves outside the folder throws, and the
                    // catch below reports it.
                    string extractRoot = Path.GetFullPath(extractDir);
                    if (!extractRoot.EndsWith(Path.DirectorySeparatorChar.ToString())) {
                        extractRoot += Path.DirectorySeparatorChar;
                    }
                    using (ZipArchive archive = ZipFile.OpenRead(pth)) {
                        foreach (ZipArchiveEntry entry in archive.Entries) {
                            string target = Path.GetFullPath(Path.Combine(extractDir, entry.FullName));
                            if (!target.StartsWith(extractRoot, StringComparison.OrdinalIgnoreCase)) {
                                throw new IOException("Archive entry is outside the extraction directory: " + entry.FullName);
                            }
                            entry.ExtractToFile(target);
                            // Each stored name is later joined to both Source_Directory and
                            // InstallDir by the copy handler.
                            sourceFileList.Add(entry.FullName);
                        }
                    }
                    this.richTextBox1.Text = "Press the " + "\"" + "Add Library to Python" + "\"" + " Button";
                    this.richTextBox1.Text += Environment.NewLine;
                    this.richTextBox1.Text += "and Wait Until You Get the Installation Complete Message.";
                    // Swapping the enabled buttons enforces the decompress-then-copy order.
                    this.button1.Enabled = true;
                    this.button_Install_A.Enabled = false;
                } catch {
                    MessageBox.Show("Error Decompressing GWIS_21 library." +
                        " Try Installing manually", "System Error");
                    return;
                }
            } else {
                MessageBox.Show("File: GWIS_21.zip Not Found");
            }
        }

        private void button1_Click(object sender, EventArgs e) {
            try {
                string source = "", destination = "";
                // This guard covers a copy attempted without a prior extraction or with an empty
                // archive, and disables the button so it can't be retried.
                if (sourceFileList == null || sourceFileList.Count <= 0) {
                    MessageBox.Show("Library Files Not Found", "Process Error");
                    this.button1.Enabled = false;
                    return;
                }

                // CreateDirectory does nothing if the folder exists. File.Copy does not create
                // subfolders, so entries in nested paths need those folders already present.
                Directory.CreateDirectory(InstallDir);

                foreach (string file in this.sourceFileList) {
                    source = Path.Combine(Source_Directory, file);
                    destination = Path.Combine(InstallDir, file);
                    File.Copy(source, destination, true);
                }

                if (!this.checkBox_Pro.Checked) {
                    source = InstallDir + @"\iccsv_P2.py";
                    destination = InstallDir + @"\iccsv.py";
                    File.Copy(source, destination, true);
                }
                
                this.richTextBox1.Text = "INSTALLATION COMPLETE";
                this.richTextBox1.Text += Environment.NewLine;
                this.richTextBox1.Text += Environment.NewLine;
                this.richTextBox1.Text += "The GWIS Toolbox must be Installed Manually.";
                this.button1.Enabled = false;
            } catch (Exception ex) {
                this.button1.Enabled = false;
                MessageBox.Show(ex.Message, "Installation Error");
                return;
            }
        }

        private string findPath(ref bool foundSite, ref bool isPro) {
            foundSite = false;
            string pth = @"C:\Program Files\ArcGIS";
            string site = "";
            isPro = false;

            DriveInfo[] driveInfoList = DriveInfo.GetDrives();
            List<string> dl = new List<string>();
            foreach (DriveInfo d in driveInfoList) {
                dl.Add(d.Name);
            }
 
            // If C:\Program Files\ArcGIS exists but lacks the Pro Python environment, the method
            // returns "" without scanning other drives. Only when that folder is absent does it
            // try each drive root in turn, for example "D:\" giving "D:\Program Files\ArcGIS", and
            // it stops at the first drive that has site-packages.
            if (Directory.Exists(pth)) {
                // ArcGIS is installed on C Drive
                if (Directory.Exists(@"C:\Program Files\ArcGIS\Pro\bin\Python")) {
                    site = @"C:\Program Files\ArcGIS\Pro\bin\Python\envs\" +
                        @"arcgispro-py3\Lib\site-packages";
                    if (Directory.Exists(site)) {
                        foundSite = true;
                        isPro = true;
                        return site;
                    }
                }
            } else {
                if (dl != null && dl.Count > 0) {
                    for (int i = 0; i < dl.Count; i++) {
                        pth = Path.Combine(dl[i], "Program Files", "ArcGIS");
                        if (Directory.Exists(pth)) {
                            // ArcGIS Directory Found on a Drive - probably D:
                            if (Directory.Exists(Path.Combine(dl[i], "Program Files", "ArcGIS", "Pro", "bin", "Python"))) {
                                // ArcPro version installed on D Drive
                                site = Path.Combine(dl[i], "Program Files", "ArcGIS", "Pro", "bin", "Python", "envs",
                                    "arcgispro-py3", "Lib", "site-packages");
                                if (Directory.Exists(site)) {
                                    foundSite = true;
                                    isPro = true;
                                    return site;
                                }
                            } 
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Checks for Program Files\ArcGIS\Pro on the root of the given path's drive; "D:\a\b"
        /// checks "D:\Program Files\ArcGIS\Pro". Any exception, such as one from a malformed path,
        /// yields false.
        /// </summary>
        public bool IsProDirectory(string InstallDir) {
            try {
                if (Directory.Exists(Path.Combine(Path.GetPathRoot(InstallDir), "Program Files", "ArcGIS", "Pro"))) {
                    return true;
                }
                return false;
            } catch {
                return false;
            }
        }
    }
}
