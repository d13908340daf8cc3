using System;
namespace RentaLin
{
    partial class FormSettings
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSettings));
            this.trayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.trayMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.trayMenuSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.trayMenuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonMinimize = new System.Windows.Forms.Button();
            this.buttonApply = new System.Windows.Forms.Button();
            this.textBoxServerUri = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxDeviceId = new System.Windows.Forms.TextBox();
            this.pictureBoxCustomerLogo = new System.Windows.Forms.PictureBox();
            this.buttonInstallDrivers = new System.Windows.Forms.Button();
            this.buttonOpenLog = new System.Windows.Forms.Button();
            this.trayMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCustomerLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // trayIcon
            // 
            this.trayIcon.ContextMenuStrip = this.trayMenu;
            this.trayIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("trayIcon.Icon")));
            this.trayIcon.Text = "BRITEREX Portaal ScanApp";
            this.trayIcon.Visible = true;
            this.trayIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnShowSettings);
            // 
            // trayMenu
            // 
            this.trayMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.trayMenuSettings,
            this.trayMenuExit});
            this.trayMenu.Name = "trayMenu";
            this.trayMenu.Size = new System.Drawing.Size(136, 48);
            // 
            // trayMenuSettings
            // 
            this.trayMenuSettings.Name = "trayMenuSettings";
            this.trayMenuSettings.Size = new System.Drawing.Size(135, 22);
            this.trayMenuSettings.Text = "Instellingen";
            this.trayMenuSettings.Click += new System.EventHandler(this.OnShowSettings);
            // 
            // trayMenuExit
            // 
            this.trayMenuExit.Name = "trayMenuExit";
            this.trayMenuExit.Size = new System.Drawing.Size(135, 22);
            this.trayMenuExit.Text = "Afsluiten";
            this.trayMenuExit.Click += new System.EventHandler(this.OnExit);
            // 
            // buttonMinimize
            // 
            this.buttonMinimize.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonMinimize.Location = new System.Drawing.Point(171, 351);
            this.buttonMinimize.Name = "buttonMinimize";
            this.buttonMinimize.Size = new System.Drawing.Size(97, 23);
            this.buttonMinimize.TabIndex = 1;
            this.buttonMinimize.Text = "Verbergen";
            this.buttonMinimize.UseVisualStyleBackColor = true;
            this.buttonMinimize.Click += new System.EventHandler(this.buttonMinimize_Click);
            // 
            // buttonApply
            // 
            this.buttonApply.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonApply.Location = new System.Drawing.Point(37, 252);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(231, 23);
            this.buttonApply.TabIndex = 2;
            this.buttonApply.Text = "Opslaan en toepassen";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // textBoxServerUri
            // 
            this.textBoxServerUri.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxServerUri.Location = new System.Drawing.Point(37, 229);
            this.textBoxServerUri.Name = "textBoxServerUri";
            this.textBoxServerUri.Size = new System.Drawing.Size(231, 22);
            this.textBoxServerUri.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(37, 214);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(102, 14);
            this.label1.TabIndex = 4;
            this.label1.Text = "Website adres";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(37, 280);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(152, 14);
            this.label2.TabIndex = 6;
            this.label2.Text = "Serienummer scanner";
            // 
            // textBoxDeviceId
            // 
            this.textBoxDeviceId.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.textBoxDeviceId.Enabled = false;
            this.textBoxDeviceId.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxDeviceId.Location = new System.Drawing.Point(37, 295);
            this.textBoxDeviceId.Name = "textBoxDeviceId";
            this.textBoxDeviceId.ReadOnly = true;
            this.textBoxDeviceId.ShortcutsEnabled = false;
            this.textBoxDeviceId.Size = new System.Drawing.Size(231, 22);
            this.textBoxDeviceId.TabIndex = 5;
            // 
            // pictureBoxCustomerLogo
            // 
            this.pictureBoxCustomerLogo.Image = global::RentaLin.Properties.Resources.DorralixLogoKlein;
            this.pictureBoxCustomerLogo.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxCustomerLogo.Name = "pictureBoxCustomerLogo";
            this.pictureBoxCustomerLogo.Size = new System.Drawing.Size(303, 150);
            this.pictureBoxCustomerLogo.TabIndex = 7;
            this.pictureBoxCustomerLogo.TabStop = false;
            // 
            // buttonInstallDrivers
            // 
            this.buttonInstallDrivers.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonInstallDrivers.Location = new System.Drawing.Point(37, 322);
            this.buttonInstallDrivers.Name = "buttonInstallDrivers";
            this.buttonInstallDrivers.Size = new System.Drawing.Size(231, 23);
            this.buttonInstallDrivers.TabIndex = 8;
            this.buttonInstallDrivers.Text = "Installeer drivers";
            this.buttonInstallDrivers.UseVisualStyleBackColor = true;
            this.buttonInstallDrivers.Click += new System.EventHandler(this.buttonInstallDrivers_Click);
            // 
            // buttonOpenLog
            // 
            this.buttonOpenLog.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOpenLog.Location = new System.Drawing.Point(37, 384);
            this.buttonOpenLog.Name = "buttonOpenLog";
            this.buttonOpenLog.Size = new System.Drawing.Size(231, 23);
            this.buttonOpenLog.TabIndex = 9;
            this.buttonOpenLog.Text = "Toon Gebeurtenissen";
            this.buttonOpenLog.UseVisualStyleBackColor = true;
            this.buttonOpenLog.Visible = false;
            this.buttonOpenLog.Click += new System.EventHandler(this.buttonOpenLog_Click);
            // 
            // FormSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::RentaLin.Properties.Resources.Background;
            this.ClientSize = new System.Drawing.Size(297, 520);
            this.Controls.Add(this.buttonOpenLog);
            this.Controls.Add(this.buttonInstallDrivers);
            this.Controls.Add(this.pictureBoxCustomerLogo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxDeviceId);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxServerUri);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonMinimize);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FormSettings";
            this.Text = "BRITEREX Portaal ScanApp";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSettings_FormClosing);
            this.Load += new System.EventHandler(this.FormSettings_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSettings_KeyDown);
            this.Resize += new System.EventHandler(this.FormSettings_Resize);
            this.trayMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCustomerLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.NotifyIcon trayIcon;
        private System.Windows.Forms.ContextMenuStrip trayMenu;
        private System.Windows.Forms.ToolStripMenuItem trayMenuSettings;
        private System.Windows.Forms.ToolStripMenuItem trayMenuExit;
        private System.Windows.Forms.Button buttonMinimize;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.TextBox textBoxServerUri;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxDeviceId;
        private System.Windows.Forms.PictureBox pictureBoxCustomerLogo;
        private System.Windows.Forms.Button buttonInstallDrivers;
        private System.Windows.Forms.Button buttonOpenLog;
    }
}
