using System;
using System.IO;
using System.Windows.Forms;
using ProteinPilotGroup2XmlReader.Properties;

namespace ProteinPilotGroup2XmlReader
{
    /// <summary>
    /// Asks where the .group converter program is, starting from the path saved last time; OK
    /// saves the path and is enabled only while it names an existing file.
    /// </summary>
    public partial class FindGroup2XmlExe : Form
    {
        public FindGroup2XmlExe()
        {
            InitializeComponent();
            pathTextBox.Text = Settings.Default.Group2XmlPath;
        }

        public string ExePath
        {
            get { return pathTextBox.Text; }
        }

        private void pathTextBox_TextChanged(object sender, EventArgs e)
        {
            okButton.Enabled = File.Exists(ExePath);
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                pathTextBox.Text = openFileDialog.FileName;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            Settings.Default.Group2XmlPath = ExePath;
            Settings.Default.Save();
        }
    }
}
