using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GwisIcpr4_Installer.Tests {
    public class Form1Tests {
        const string ProDir = "/Program Files/ArcGIS/Pro";
        const string Site = ProDir + "/bin/Python/envs/arcgispro-py3/Lib/site-packages";

        // The stand-in for ArcGIS Pro: its site-packages folder, made when absent and removed after.
        sealed class StandIn : IDisposable {
            string made = Site;

            public StandIn() {
                while (!Directory.Exists(Path.GetDirectoryName(made))) {
                    made = Path.GetDirectoryName(made);
                }
                if (Directory.Exists(made)) {
                    made = null;
                }
                Directory.CreateDirectory(Site);
            }

            public void Dispose() {
                if (made != null) {
                    Directory.Delete(made, true);
                }
            }
        }

        static Form1 Open() {
            Form1 form = new Form1();
            form.Show();
            return form;
        }

        [Fact]
        public void StartWithoutProAsksForTheFolder() {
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
                Assert.True(form.IsProDirectory("/tmp/x"));
            }
        }
    }
}
