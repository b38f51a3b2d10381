namespace Miroirs
{
  partial class MainForm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.labelTemplate = new System.Windows.Forms.Label();
      this.textBoxTemplate = new System.Windows.Forms.TextBox();
      this.buttonBrowseTemplate = new System.Windows.Forms.Button();
      this.labelTarget = new System.Windows.Forms.Label();
      this.textBoxTarget = new System.Windows.Forms.TextBox();
      this.buttonBrowseTarget = new System.Windows.Forms.Button();
      this.checkBoxOnlyContents = new System.Windows.Forms.CheckBox();
      this.checkBoxCopyFiles = new System.Windows.Forms.CheckBox();
      this.buttonStart = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.labelStatus = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // labelTemplate
      // 
      this.labelTemplate.AutoSize = true;
      this.labelTemplate.Location = new System.Drawing.Point(12, 15);
      this.labelTemplate.Name = "labelTemplate";
      this.labelTemplate.Text = "Template folder:";
      // 
      // textBoxTemplate
      // 
      this.textBoxTemplate.Location = new System.Drawing.Point(110, 12);
      this.textBoxTemplate.Name = "textBoxTemplate";
      this.textBoxTemplate.Size = new System.Drawing.Size(330, 20);
      this.textBoxTemplate.TabIndex = 0;
      // 
      // buttonBrowseTemplate
      // 
      this.buttonBrowseTemplate.Location = new System.Drawing.Point(446, 10);
      this.buttonBrowseTemplate.Name = "buttonBrowseTemplate";
      this.buttonBrowseTemplate.Size = new System.Drawing.Size(75, 23);
      this.buttonBrowseTemplate.TabIndex = 1;
      this.buttonBrowseTemplate.Text = "Browse...";
      this.buttonBrowseTemplate.Click += new System.EventHandler(this.buttonBrowseTemplate_Click);
      // 
      // labelTarget
      // 
      this.labelTarget.AutoSize = true;
      this.labelTarget.Location = new System.Drawing.Point(12, 44);
      this.labelTarget.Name = "labelTarget";
      this.labelTarget.Text = "Target folder:";
      // 
      // textBoxTarget
      // 
      this.textBoxTarget.Location = new System.Drawing.Point(110, 41);
      this.textBoxTarget.Name = "textBoxTarget";
      this.textBoxTarget.Size = new System.Drawing.Size(330, 20);
      this.textBoxTarget.TabIndex = 2;
      // 
      // buttonBrowseTarget
      // 
      this.buttonBrowseTarget.Location = new System.Drawing.Point(446, 39);
      this.buttonBrowseTarget.Name = "buttonBrowseTarget";
      this.buttonBrowseTarget.Size = new System.Drawing.Size(75, 23);
      this.buttonBrowseTarget.TabIndex = 3;
      this.buttonBrowseTarget.Text = "Browse...";
      this.buttonBrowseTarget.Click += new System.EventHandler(this.buttonBrowseTarget_Click);
      // 
      // checkBoxOnlyContents
      // 
      this.checkBoxOnlyContents.AutoSize = true;
      this.checkBoxOnlyContents.Location = new System.Drawing.Point(110, 70);
      this.checkBoxOnlyContents.Name = "checkBoxOnlyContents";
      this.checkBoxOnlyContents.TabIndex = 4;
      this.checkBoxOnlyContents.Text = "Copy only the contents of the template folder";
      // 
      // checkBoxCopyFiles
      // 
      this.checkBoxCopyFiles.AutoSize = true;
      this.checkBoxCopyFiles.Location = new System.Drawing.Point(110, 93);
      this.checkBoxCopyFiles.Name = "checkBoxCopyFiles";
      this.checkBoxCopyFiles.TabIndex = 5;
      this.checkBoxCopyFiles.Text = "Copy the files too";
      // 
      // buttonStart
      // 
      this.buttonStart.Location = new System.Drawing.Point(365, 120);
      this.buttonStart.Name = "buttonStart";
      this.buttonStart.Size = new System.Drawing.Size(75, 23);
      this.buttonStart.TabIndex = 6;
      this.buttonStart.Text = "Start";
      this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
      // 
      // buttonCancel
      // 
      this.buttonCancel.Enabled = false;
      this.buttonCancel.Location = new System.Drawing.Point(446, 120);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(75, 23);
      this.buttonCancel.TabIndex = 7;
      this.buttonCancel.Text = "Cancel";
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // labelStatus
      // 
      this.labelStatus.AutoEllipsis = true;
      this.labelStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.labelStatus.Location = new System.Drawing.Point(12, 155);
      this.labelStatus.Name = "labelStatus";
      this.labelStatus.Size = new System.Drawing.Size(509, 20);
      this.labelStatus.Text = "Ready";
      // 
      // MainForm
      // 
      this.ClientSize = new System.Drawing.Size(533, 186);
      this.Controls.Add(this.labelTemplate);
      this.Controls.Add(this.textBoxTemplate);
      this.Controls.Add(this.buttonBrowseTemplate);
      this.Controls.Add(this.labelTarget);
      this.Controls.Add(this.textBoxTarget);
      this.Controls.Add(this.buttonBrowseTarget);
      this.Controls.Add(this.checkBoxOnlyContents);
      this.Controls.Add(this.checkBoxCopyFiles);
      this.Controls.Add(this.buttonStart);
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.labelStatus);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.Name = "MainForm";
      this.Text = "Miroirs";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.Label labelTemplate;
    private System.Windows.Forms.TextBox textBoxTemplate;
    private System.Windows.Forms.Button buttonBrowseTemplate;
    private System.Windows.Forms.Label labelTarget;
    private System.Windows.Forms.TextBox textBoxTarget;
    private System.Windows.Forms.Button buttonBrowseTarget;
    private System.Windows.Forms.CheckBox checkBoxOnlyContents;
    private System.Windows.Forms.CheckBox checkBoxCopyFiles;
    private System.Windows.Forms.Button buttonStart;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Label labelStatus;
  }
}
