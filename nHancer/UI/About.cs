/*
 * Shows a borderless about window that fades in when it loads and fades out on any click or key
 * press. On load it records its position, shows an owned SplashWindow at the same spot, clips
 * itself with setSlideOffset, then raises Opacity step by step. DoClose runs the same fade in
 * reverse, hides the form, asks the SplashWindow to close and closes itself. Both fades run on the
 * UI thread with Thread.Sleep between steps, so the form handles no other input while fading.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;

namespace nHancer.UI {
    public class About : Form {
        private const double maxOpacity = 1.0;
        /// <summary>
        /// Fade step: 17 steps of 0.06 take Opacity from 0 to its clamp at 1.0.
        /// </summary>
        private const double opacityChange = 0.06;
        private delegate void SlideCallbackDelegate(Object stateInfo);

        private Label labSubTitle;
        private Label labAuthor;
        private Label labDisclaimer;
        private LinkLabel labWebsiteLink;
        private Label label4;
        private Label labTesterList;
        private Label labCredProgramming;
        private Label labCredMSelrenor;
        private Label labCredLogo;
        private Label labCredNDraridex;
        private Label labCredTranslation;
        private Label labCredTransNames;
        private Label labCredName;
        private Label labWebsite;
        private Label labWebinit;
        private Label labCred3DCenter;
        private LinkLabel lab3DCenterLink;
        private Container components = null;

        /// <summary>
        /// Sign sets fade direction: positive while loading, negative in DoClose.
        /// </summary>
        private double opacityIncr;
        /// <summary>
        /// Milliseconds slept between fade steps; it is set only in About_Load.
        /// </summary>
        private int opacityDelay;
        private SplashWindow LogoForm;
        /// <summary>
        /// Position captured on load; setSlideOffset moves the form relative to it.
        /// </summary>
        private Point baseLocation;

        public About() {
            InitializeComponent();
        }
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(About));
            this.labSubTitle = new Label();
            this.labAuthor = new Label();
            this.labDisclaimer = new Label();
            this.labWebsiteLink = new LinkLabel();
            this.labTesterList = new Label();
            this.label4 = new Label();
            this.labCredProgramming = new Label();
            this.labCredMSelrenor = new Label();
            this.labCredLogo = new Label();
            this.labCredNDraridex = new Label();
            this.labCredTranslation = new Label();
            this.labCredTransNames = new Label();
            this.labCredName = new Label();
            this.labWebsite = new Label();
            this.labWebinit = new Label();
            this.labCred3DCenter = new Label();
            this.lab3DCenterLink = new LinkLabel();
            this.SuspendLayout();
            //
            // labSubTitle
            //
            resources.ApplyResources(this.labSubTitle, "labSubTitle");
            this.labSubTitle.BackColor = Color.Transparent;
            this.labSubTitle.Name = "labSubTitle";
            this.labSubTitle.UseMnemonic = false;
            this.labSubTitle.MouseClick += new MouseEventHandler(this.About_Click);
            //
            // labAuthor
            //
            resources.ApplyResources(this.labAuthor, "labAuthor");
            this.labAuthor.BackColor = Color.Transparent;
            this.labAuthor.Name = "labAuthor";
            this.labAuthor.MouseClick += new MouseEventHandler(this.About_Click);
            //
            // labDisclaimer
            //
            resources.ApplyResources(this.labDisclaimer, "labDisclaimer");
            this.labDisclaimer.BackColor = Color.Transparent;
            this.labDisclaimer.Name = "labDisclaimer";
            this.labDisclaimer.MouseClick += new MouseEventHandler(this.About_Click);
            //
            // labWebsiteLink
            //
            resources.ApplyResources(this.labWebsiteLink, "labWebsiteLink");
            this.labWebsiteLink.BackColor = Color.Transparent;
            this.labWebsiteLink.Name = "labWebsiteLink";
            this.labWebsiteLink.TabStop = true;
            this.labWebsiteLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            //
            // labTesterList
            //
            resources.ApplyResources(this.labTesterList, "labTesterList");
            this.labTesterList.BackColor = Color.Transparent;
            this.labTesterList.Name = "labTesterList";
            this.labTesterList.UseMnemonic = false;
            this.labTesterList.MouseClick += new MouseEventHandler(this.About_Click);
            //
            // label4
            //
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            //
            // labCredProgramming
            //
            resources.ApplyResources(this.labCredProgramming, "labCredProgramming");
            this.labCredProgramming.BackColor = Color.Transparent;
            this.labCredProgramming.Name = "labCredProgramming";
            this.labCredProgramming.UseMnemonic = false;
            this.labCredProgramming.MouseClick += new MouseEventHandler(this.About_Click);
            //
            // labCredMSelrenor
            //
            resources.ApplyResources(this.labCredMSelrenor, "labCredMSelrenor");
            this.labCredMSelrenor.BackColor = Color.Transparent;
            this.labCredMSelrenor.Name = "labCredMSelrenor";
            this.labCredMSelrenor.MouseClick += new MouseEventHandler(this.About_Click);
            //
            // labCredLogo
            //
            resources.ApplyResources(this.labCredLogo, "labCredLogo");
            this.labCredLogo.BackColor = Color.Transparent;
            this.labCredLogo.Name = "labCredLogo";
            this.labCredLogo.UseMnemonic = false;
            this.labCredLogo.MouseClick += new MouseEventHandler(this.About_Click);
            //
            // labCredNDraridex
            //
            resources.ApplyResources(this.labCredNDraridex, "labCredNDraridex");
            this.labCredNDraridex.BackColor = Color.Transparent;
            this.labCredNDraridex.Name = "labCredNDraridex";
            this.labCredNDraridex.MouseClick += new MouseEventHandler(this.About_Click);
            //
            // labCredTranslation
            //
            resources.ApplyResources(this.labCredTranslation, "labCredTranslation");
            this.labCredTranslation.BackColor = Color.Transparent;
            this.labCredTranslation.Name = "labCredTranslation";
            this.labCredTranslation.UseMnemonic = false;
            this.labCredTranslation.MouseClick += new MouseEventHandler(this.About_Click);
            //
            // labCredTransNames
            //
            resources.ApplyResources(this.labCredTransNames, "labCredTransNames");
            this.labCredTransNames.BackColor = Color.Transparent;
            this.labCredTransNames.Name = "labCredTransNames";
            this.labCredTransNames.UseMnemonic = false;
            this.labCredTransNames.MouseClick += new MouseEventHandler(this.About_Click);
            //
            // labCredName
            //
            resources.ApplyResources(this.labCredName, "labCredName");
            this.labCredName.BackColor = Color.Transparent;
            this.labCredName.Name = "labCredName";
            this.labCredName.UseMnemonic = false;
            this.labCredName.MouseClick += new MouseEventHandler(this.About_Click);
            //
            // labWebsite
            //
            resources.ApplyResources(this.labWebsite, "labWebsite");
            this.labWebsite.BackColor = Color.Transparent;
            this.labWebsite.Name = "labWebsite";
            this.labWebsite.UseMnemonic = false;
            this.labWebsite.MouseClick += new MouseEventHandler(this.About_Click);
            //
            // labWebinit
            //
            resources.ApplyResources(this.labWebinit, "labWebinit");
            this.labWebinit.BackColor = Color.Transparent;
            this.labWebinit.Name = "labWebinit";
            this.labWebinit.MouseClick += new MouseEventHandler(this.About_Click);
            //
            // labCred3DCenter
            //
            resources.ApplyResources(this.labCred3DCenter, "labCred3DCenter");
            this.labCred3DCenter.BackColor = Color.Transparent;
            this.labCred3DCenter.Name = "labCred3DCenter";
            this.labCred3DCenter.UseMnemonic = false;
            //
            // lab3DCenterLink
            //
            resources.ApplyResources(this.lab3DCenterLink, "lab3DCenterLink");
            this.lab3DCenterLink.BackColor = Color.Transparent;
            this.lab3DCenterLink.Name = "lab3DCenterLink";
            this.lab3DCenterLink.TabStop = true;
            this.lab3DCenterLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lab3DCenterLink_LinkClicked);
            //
            // About
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackgroundImage = Images.nHancer_About;
            this.ControlBox = false;
            this.Controls.Add(this.lab3DCenterLink);
            this.Controls.Add(this.labCred3DCenter);
            this.Controls.Add(this.labCredLogo);
            this.Controls.Add(this.labWebsite);
            this.Controls.Add(this.labWebinit);
            this.Controls.Add(this.labCredName);
            this.Controls.Add(this.labCredTransNames);
            this.Controls.Add(this.labCredTranslation);
            this.Controls.Add(this.labCredNDraridex);
            this.Controls.Add(this.labCredMSelrenor);
            this.Controls.Add(this.labCredProgramming);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.labTesterList);
            this.Controls.Add(this.labWebsiteLink);
            this.Controls.Add(this.labDisclaimer);
            this.Controls.Add(this.labAuthor);
            this.Controls.Add(this.labSubTitle);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.About_Load);
            this.MouseClick += new MouseEventHandler(this.About_Click);
            this.FormClosed += new FormClosedEventHandler(this.About_FormClosed);
            this.KeyPress += new KeyPressEventHandler(this.About_KeyPress);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            nHancerMain.OpenWebLink("www.driverprofiles.example");
        }
        private void lab3DCenterLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            nHancerMain.OpenWebLink("www.3dcenter.org");
        }
        private void About_Click(object sender, MouseEventArgs e) {
            DoClose();
        }
        private void About_KeyPress(object sender, KeyPressEventArgs e) {
            DoClose();
        }
        private void About_Load(object sender, EventArgs e) {
            baseLocation = this.Location;
            LogoForm = new SplashWindow();
            this.AddOwnedForm(LogoForm);
            LogoForm.StartPosition = FormStartPosition.Manual;
            LogoForm.Location = this.Location;
            LogoForm.TopMost = false;
            LogoForm.Show();
            setSlideOffset(0);
            this.Opacity = 0;
            opacityIncr = opacityChange;
            opacityDelay = 3;

            // Ends because Form.Opacity clamps at 1.0, so the 17th step (1.02) reads back as
            // exactly 1.0.
            while (this.Opacity < maxOpacity) {
                this.Opacity += opacityIncr;
                this.Refresh();
                Thread.Sleep(opacityDelay);
            }
        }
        /// <summary>
        /// Offset is in 96-DPI units. The region top moves up by the scaled offset while the form
        /// moves down by it, so the visible top edge stays in place. At 144 DPI, an offset of 10
        /// becomes 15 px and top becomes 120 - 15 = 105.
        /// </summary>
        private void setSlideOffset(int offset) {
            Graphics g = this.CreateGraphics();
            double dpiScaleX = (double)g.DpiX / 96;
            double dpiScaleY = (double)g.DpiY / 96;
            g.Dispose();

            GraphicsPath path = new GraphicsPath();
            // Scaled once so the region and Location shift by the same pixel count.
            offset = (int)((float)offset * dpiScaleY);
            int left = (int)(3 * dpiScaleX);
            int top = (int)(80 * dpiScaleY - offset);
            int right = (int)(476 * dpiScaleX);
            int bottom = (int)(491 * dpiScaleY);

            path.AddLine(left, top, right, top);  // Top
            path.AddLine(right, top, right, bottom);  // Right
            path.AddLine(right, bottom, left, bottom);  // Bottom
            path.CloseAllFigures();  // Left

            this.Region = new Region(path);
            path.Dispose();
            this.Location = new Point(baseLocation.X, baseLocation.Y + offset);
        }
        /// <summary>
        /// Also closes the splash when the form closes without DoClose.
        /// </summary>
        private void About_FormClosed(object sender, FormClosedEventArgs e) {
            LogoForm.Close();
        }
        public void DoClose() {
            opacityIncr = -opacityChange;
            // Opacity clamps at 0, so the loop ends.
            while (this.Opacity > 0.0) {
                this.Opacity += opacityIncr;
                this.Refresh();
                Thread.Sleep(opacityDelay);
            }
            this.Visible = false;
            LogoForm.DoClose();
            this.Close();
        }
    }
}
