/*
 * Drives the installer form through its named controls, as a user would, and checks the text,
 * button states and files each action leaves behind. Tests build the package archive beside the
 * test binaries and create the expected site-packages folder when it is missing, so they share
 * disk state and run one at a time. Click bridges modal dialogs: a timer polls for the form a
 * button opens, records its caption and lets the test answer it. A null caption means no dialog
 * appeared, so the action succeeded.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GwisIcpr4_Installer.Tests {
    public class Form1Tests {
        const string ProDir = "/Program Files/ArcGIS/Pro";
        const string Site = ProDir + "/bin/Python/envs/arcgispro-py3/Lib/site-packages";

        // The stand-in for ArcGIS Pro: its site-packages folder, made when absent and removed after.
        sealed class StandIn : IDisposable {
            /// <summary>
            /// Ends as the topmost folder this constructor creates, or null when the whole path
            /// already existed.
            /// </summary>
            string made = Site;

            public StandIn() {
                // Climbs until the parent exists; if only "/Program Files" exists, made stops at
                // "/Program Files/ArcGIS", the first missing folder.
                while (!Directory.Exists(Path.GetDirectoryName(made))) {
                    made = Path.GetDirectoryName(made);
                }
                // The folder left by the loop can only exist when Site itself exists, so nothing
                // is created and nothing must be deleted.
                if (Directory.Exists(made)) {
                    made = null;
                }
                Directory.CreateDirectory(Site);
            }

            public void Dispose() {
                if (made != null) {
                    // Removing only the topmost created folder clears the whole new branch and
                    // leaves older folders alone.
                    Directory.Delete(made, true);
                }
            }
        }

        static readonly string ExeDir = AppDomain.CurrentDomain.BaseDirectory;
        static readonly string ZipPath = Path.Combine(ExeDir, "GWIS_21.zip");

        static void Zip(params string[] names) {
            // ZipFile.Open in Create mode fails on an existing file, so the previous archive goes
            // first; calling with no names leaves an empty archive.
            File.Delete(ZipPath);
            using (ZipArchive zip = ZipFile.Open(ZipPath, ZipArchiveMode.Create)) {
                foreach (string name in names) {
                    using (StreamWriter writer = new StreamWriter(zip.CreateEntry(name).Open())) {
                        // A one-line Python module lets a later import succeed.
                        writer.Write("X = 1\n");
                    }
                }
            }
        }

        // Clicks the button; a timer meets the modal form it opens, hands it to answer and returns its caption.
        static string Click(Form1 form, string button, Action<Form> answer) {
            string caption = null;
            // A Windows Forms timer ticks on the UI thread, and the modal dialog's message loop
            // keeps it ticking while PerformClick blocks.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) => {
                // The newest open form other than the main window is taken to be the dialog.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != form);
                if (dialog != null) {
                    timer.Stop();
                    caption = dialog.Text;
                    answer(dialog);
                }
            };
            timer.Start();
            ((Button)form.Controls[button]).PerformClick();
            // Stops the timer when the click returned without opening any form, leaving caption
            // null.
            timer.Stop();
            return caption;
        }

        static Form1 Open() {
            Form1 form = new Form1();
            form.Show();
            return form;
        }

        [Fact]
        public void StartWithoutProAsksForTheFolder() {
            // Without that folder the form finds nothing at startup, so install stays disabled and
            // IsProDirectory answers false even for an empty path.
            Assert.SkipWhen(Directory.Exists(ProDir), "an ArcGIS Pro folder is on this machine");
            using (Form1 form = Open()) {
                Assert.Contains("First Select the ArcGIS \"site-packages\" directory", form.Controls["richTextBox1"].Text);
                Assert.False(form.Controls["button_Install_A"].Enabled);
                Assert.False(form.IsProDirectory("/tmp/x"));
                Assert.False(form.IsProDirectory(""));
            }
        }

        [Fact]
        public void StartFindsProSitePackages() {
            using (new StandIn())
            using (Form1 form = Open()) {
                Assert.Equal(Site, form.Controls["textBox1"].Text);
                Assert.Contains("Current directory found is: " + Environment.NewLine + Site, form.Controls["richTextBox1"].Text);
                Assert.True(form.Controls["button_Install_A"].Enabled);
                // The answer reflects the folder found at startup, not the path passed in.
                Assert.True(form.IsProDirectory("/tmp/x"));
            }
        }

        [Fact]
        public void PickerSetsTheFolder() {
            string home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            using (Form1 form = Open()) {
                Click(form, "button_PythonPicker", dialog => {
                    TreeView tree = dialog.Controls.OfType<TreeView>().Single();
                    // Chooses the "Personal" node under the tree's root, which the test expects to
                    // map to the home folder.
                    tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Personal");
                    dialog.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                });
                Assert.Equal(home, form.Controls["textBox1"].Text);
                Assert.True(form.Controls["button_Install_A"].Enabled);
            }
        }

        [Fact]
        public void DecompressThenAddInstallsTheLibrary() {
            string[] names = { "iccsv.py", "gwis.py" };
            Zip(names);
            using (new StandIn())
            using (Form1 form = Open()) {
                // No dialog appears, so extraction into GWIS_21 beside the executable and writing
                // GWIS.pth both succeeded.
                Assert.Null(Click(form, "button_Install_A", dialog => dialog.Close()));
                Assert.All(names, n => Assert.True(File.Exists(Path.Combine(ExeDir, "GWIS_21", n))));
                // A .pth line starting with "import" is run by Python's site module, appending the
                // package folder to sys.path.
                Assert.Equal("import sys;d=r\"" + Site + "/GWIS_21\";sys.path.append(d)" + Environment.NewLine,
                    File.ReadAllText(Site + "/GWIS.pth"));
                Assert.True(form.Controls["button1"].Enabled);

                Assert.Null(Click(form, "button1", dialog => dialog.Close()));
                Assert.All(names, n => Assert.True(File.Exists(Path.Combine(Site, "GWIS_21", n))));
                Assert.StartsWith("INSTALLATION COMPLETE", form.Controls["richTextBox1"].Text);

                // addsitedir reads GWIS.pth, so importing iccsv exits with code 0 only when that
                // line and the copied files are right.
                Process python = Process.Start(new ProcessStartInfo("python3",
                    "-c \"import site; site.addsitedir('" + Site + "'); import iccsv\"") { UseShellExecute = false });
                python.WaitForExit();
                Assert.Equal(0, python.ExitCode);
            }
        }

        [Fact]
        public void InstallErrorsAreReported() {
            File.Delete(ZipPath);
            using (new StandIn())
            using (Form1 form = Open()) {
                // With no archive present the install reports a dialog captioned "Error".
                Assert.Equal("Error", Click(form, "button_Install_A", dialog => dialog.Close()));

                Zip("../x.py");
                // An entry whose path climbs out of the target folder is rejected, and no file
                // appears above it.
                Assert.Equal("System Error", Click(form, "button_Install_A", dialog => dialog.Close()));
                Assert.False(File.Exists(Path.Combine(ExeDir, "x.py")));

                Zip();
                Assert.Null(Click(form, "button_Install_A", dialog => dialog.Close()));
                // An empty archive installs silently, but the copy step then reports "Process
                // Error".
                Assert.Equal("Process Error", Click(form, "button1", dialog => dialog.Close()));
            }
        }
    }
}
