namespace GwisIcpr4_Installer {
    partial class Form1 {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.button_Install_A = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button_PythonPicker = new System.Windows.Forms.Button();
            this.checkBox_Pro = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new System.Drawing.Point(29, 206);
            this.richTextBox1.Margin = new System.Windows.Forms.Padding(4);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(768, 337);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.Text = "";
            // 
            // button_Install_A
            // 
            this.button_Install_A.Enabled = false;
            this.button_Install_A.Location = new System.Drawing.Point(29, 107);
            this.button_Install_A.Margin = new System.Windows.Forms.Padding(4);
            this.button_Install_A.Name = "button_Install_A";
            this.button_Install_A.Size = new System.Drawing.Size(207, 28);
            this.button_Install_A.TabIndex = 1;
            this.button_Install_A.Text = "Decompress Library";
            this.button_Install_A.UseVisualStyleBackColor = true;
            this.button_Install_A.Click += new System.EventHandler(this.button_Install_Click);
            // 
            // button1
            // 
            this.button1.Enabled = false;
            this.button1.Location = new System.Drawing.Point(29, 154);
            this.button1.Margin = new System.Windows.Forms.Padding(4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(207, 28);
            this.button1.TabIndex = 2;
            this.button1.Text = "Add Library to Python";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(29, 67);
            this.textBox1.Margin = new System.Windows.Forms.Padding(4);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(768, 22);
            this.textBox1.TabIndex = 3;
            this.textBox1.Text = "C:\\Program Files\\ArcGIS\\Pro\\bin\\Python\\envs\\arcgispro-py3\\Lib\\site-packages";
            // 
            // button_PythonPicker
            // 
            this.button_PythonPicker.Location = new System.Drawing.Point(29, 31);
            this.button_PythonPicker.Margin = new System.Windows.Forms.Padding(4);
            this.button_PythonPicker.Name = "button_PythonPicker";
            this.button_PythonPicker.Size = new System.Drawing.Size(408, 28);
            this.button_PythonPicker.TabIndex = 4;
            this.button_PythonPicker.Text = "Select ArcGIS Python site-packages Folder";
            this.button_PythonPicker.UseVisualStyleBackColor = true;
            this.button_PythonPicker.Click += new System.EventHandler(this.button_PythonPicker_Click);
            // 
            // checkBox_Pro
            // 
            this.checkBox_Pro.AutoSize = true;
            this.checkBox_Pro.Checked = true;
            this.checkBox_Pro.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Pro.Enabled = false;
            this.checkBox_Pro.Location = new System.Drawing.Point(283, 112);
            this.checkBox_Pro.Name = "checkBox_Pro";
            this.checkBox_Pro.Size = new System.Drawing.Size(136, 20);
            this.checkBox_Pro.TabIndex = 5;
            this.checkBox_Pro.Text = "ArcPro Installation";
            this.checkBox_Pro.UseVisualStyleBackColor = true;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(824, 574);
            this.Controls.Add(this.checkBox_Pro);
            this.Controls.Add(this.button_PythonPicker);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button_Install_A);
            this.Controls.Add(this.richTextBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "Form1";
            this.Text = "StormWise GWIS_21 Installer: ";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Button button_Install_A;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button_PythonPicker;
        private System.Windows.Forms.CheckBox checkBox_Pro;
    }
}
