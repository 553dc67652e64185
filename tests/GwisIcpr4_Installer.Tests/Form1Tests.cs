using System.IO;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GwisIcpr4_Installer.Tests {
    public class Form1Tests {
        const string ProDir = "/Program Files/ArcGIS/Pro";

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
            }
        }
    }
}
