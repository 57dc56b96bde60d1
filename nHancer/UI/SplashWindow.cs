using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;

namespace nHancer.UI
{
    /// <summary>
    ///     Custom window, providing progressive show in and close out animation.
    /// </summary>
    public class SplashWindow : Form
    {
        /// <summary>
        ///     Maximum opacity to transition to when fading into view the graphics.
        /// </summary>
        private const double maxOpacity = 1.0;

        /// <summary>
        ///     Rate at which the opacity changes over time, when fading the graphics in and out.
        /// </summary>
        private const double opacityChange = 0.06;

        private IContainer components;

        private Label labVersion;

        /// <summary>
        ///     Constructor without parameters.
        /// </summary>
        public SplashWindow()
        {
            InitializeComponent();
            labVersion.Text = nHancerMain.Version;
            timeOut = -1;
        }

        /// <summary>
        ///     Constructor with timeout parameters.
        /// </summary>
        public SplashWindow(int Timeout)
        {
            InitializeComponent();
            labVersion.Text = nHancerMain.Version;
            timeOut = Timeout;

            // Created disarmed. SplashWindow_Load arms it once the window is fully shown.
            autoCloseTimer = new System.Threading.Timer(autoCloseCallback, null, System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
        }


        /// <summary>
        ///     Opacity iteration size for when fading in or out, the splash screen.
        /// </summary>
        private double opacityIncr;

        /// <summary>
        ///     A time delay between iterations, when fading in or out, the splash screen.
        /// </summary>
        private int opacityDelay;

        /// <summary>
        ///     Timer, controlling how long to keep the window open when it's in AUTOCLOSE mode.
        /// </summary>
        private System.Threading.Timer autoCloseTimer;

        /// <summary>
        ///     Time in milliseconds after which the window closes automatically.
        /// </summary>
        private int timeOut;

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        ///     true if managed resources should be disposed; otherwise, false.
        /// </param>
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
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            labVersion = new Label();
            SuspendLayout();
            // 
            // labVersion
            // 
            labVersion.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            labVersion.BackColor = Color.Transparent;
            labVersion.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold | FontStyle.Italic,
                GraphicsUnit.Point, 0);
            labVersion.ForeColor = Color.White;
            labVersion.ImeMode = ImeMode.NoControl;
            labVersion.Location = new Point(167, 127);
            labVersion.Name = "labVersion";
            labVersion.Size = new Size(142, 15);
            labVersion.TabIndex = 4;
            labVersion.Text = "Version";
            labVersion.TextAlign = ContentAlignment.MiddleCenter;
            labVersion.MouseClick += SplashWindow_MouseClick;
            // 
            // SplashWindow
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackgroundImage = Images.nHancer_Logo;
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = new Size(480, 161);
            ControlBox = false;
            Controls.Add(labVersion);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.None;
            KeyPreview = true;
            Name = "SplashWindow";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            Load += SplashWindow_Load;
            MouseClick += SplashWindow_MouseClick;
            FormClosed += SplashWindow_FormClosed;
            KeyPress += SplashWindow_KeyPress;
            ResumeLayout(false);
        }

        #endregion

        /// <summary>
        ///     Initialize form related components.
        /// </summary>
        /// <param name="sender">Sender of this method.</param>
        /// <param name="e">Additional args, whose type may vary.</param>
        private void SplashWindow_Load(object sender, EventArgs e)
        {
            // Define the shape of the form
            Graphics graphics = CreateGraphics();
            // Scale factors from the design DPI of 96 to the screen's. At 144 DPI both are 1.5, so
            // x1 = 115 maps to 172.
            double resX = graphics.DpiX / 96.0;
            double resY = graphics.DpiY / 96.0;
            graphics.Dispose();

            var Path = new GraphicsPath();

            int borderX = 3;
            int borderTop = 13;
            int borderBottom = 29;
            int bottomY = 149;
            int bottom2Y = 132;
            int buttonWidth = 105;
            int buttonHeight = 104;


            int x1 = 115;
            int y1 = 130;
            int x2 = 117;
            int y2 = 132;

            int x1right = 348;
            int y1right = 363;
            int x2right = 347;
            int y2right = 364;

            int borderXright = 476;

            // Left rounded end: the 105x104 rectangle at (3, 28), swept from 90° to 270°, gives
            // the left half of an ellipse, running from its bottom to its top.
            Path.AddArc((int) (borderX*resX), (int) ((borderBottom - 1)*resY), (int) (buttonWidth*resX),
                (int) (buttonHeight*resY), 90f, 180f);

            // buttonWidth/2 is integer division: 105/2 = 52, so this segment starts at x = 55.
            Path.AddLine((int) ((borderX + buttonWidth/2)*resX), (int) (borderBottom*resY), (int) (x1*resX),
                (int) (borderBottom*resY));
            // y1 and y1right are used here as x coordinates (130 and 363), forming the slanted
            // sides of the top tab.
            Path.AddLine((int) (x1*resX), (int) (borderBottom*resY), (int) (y1*resX), (int) (borderTop*resY));
            Path.AddLine((int) (y1*resX), (int) (borderTop*resY), (int) (x1right*resX), (int) (borderTop*resY));
            Path.AddLine((int) (x1right*resX), (int) (borderTop*resY), (int) (y1right*resX),
                (int) (borderBottom*resY));
            Path.AddLine((int) (y1right*resX), (int) (borderBottom*resY), (int) ((borderXright - buttonWidth/2)*resX),
                (int) (borderBottom*resY));

            // Right rounded end: the rectangle starts at 476 - 105 = 371 and sweeps from -90° to
            // 90°, the right half of the ellipse, from top to bottom.
            Path.AddArc((int) ((borderXright - buttonWidth)*resX), (int) ((borderBottom - 1)*resY),
                (int) (buttonWidth*resX), (int) (buttonHeight*resY), -90f, 180f);

            Path.AddLine((int) ((borderXright - buttonWidth/2)*resX), (int) (bottom2Y*resY),
                (int) (y2right*resX), (int) (bottom2Y*resY));
            Path.AddLine((int) (y2right*resX), (int) (bottom2Y*resY), (int) (x2right*resX), (int) (bottomY*resY));
            Path.AddLine((int) (x2right*resX), (int) (bottomY*resY), (int) (y2*resX), (int) (bottomY*resY));
            Path.AddLine((int) (y2*resX), (int) (bottomY*resY), (int) (x2*resX), (int) (bottom2Y*resY));
            Path.AddLine((int) (x2*resX), (int) (bottom2Y*resY), (int) ((borderX + buttonWidth/2)*resX),
                (int) (bottom2Y*resY));

            // Joins the last point back to the start of the left arc, so the outline is one closed
            // figure.
            Path.CloseAllFigures();
            // Clips the window to this outline. Pixels outside it are neither drawn nor hit by
            // mouse clicks.
            Region = new Region(Path);
            Path.Dispose();

            // Show the window with animation
            Opacity = 0.0;
            opacityIncr = opacityChange;
            opacityDelay = 3;
            // Form.Opacity clamps to 0..1, so after 17 steps of 0.06 (1.02) it settles at 1.0 and
            // the loop ends. The fade blocks the UI thread for its whole length.
            while (Opacity < maxOpacity)
            {
                Opacity += opacityIncr;
                Refresh();

                Thread.Sleep(opacityDelay);
            }

            // The countdown starts only after the fade-in, so it measures time at full opacity. A
            // timeout of zero or less, including the -1 set by the parameterless constructor,
            // never arms the timer. In that case autoCloseTimer is null.
            if (timeOut > 0)
            {
                autoCloseTimer.Change(timeOut, Timeout.Infinite);
            }
        }

        /// <summary>
        ///     Safely close the window.
        /// </summary>
        public void DoClose()
        {
            // Opacity clamps at 0.0, which ends the loop. opacityDelay is the value
            // SplashWindow_Load set, and it is 0 before Load has run.
            opacityIncr = -opacityChange;
            while (Opacity > 0.0)
            {
                Opacity += opacityIncr;
                Refresh();

                Thread.Sleep(opacityDelay);
            }
            // This hides the form without closing it, so FormClosed and its timer cleanup do not
            // run here.
            Visible = false;
        }

        /// <summary>
        ///     Mouse click events on window, cause the window to close.
        /// </summary>
        /// <param name="sender">Sender of this method.</param>
        /// <param name="e">Additional args, whose type may vary.</param>
        private void SplashWindow_MouseClick(object sender, MouseEventArgs e)
        {
            // When owned by an About window, closing goes through the owner's DoClose instead of
            // fading only this window.
            var owner = Owner as About;
            if (owner != null)
                owner.DoClose();
            else
                DoClose();
        }

        /// <summary>
        ///     Any key presses passed to the window by the parent, cause the window to close.
        /// </summary>
        /// <param name="sender">Sender of this method.</param>
        /// <param name="e">Additional args, whose type may vary.</param>
        private void SplashWindow_KeyPress(object sender, KeyPressEventArgs e)
        {
            var owner = Owner as About;
            if (owner != null)
                owner.DoClose();
            else
                DoClose();
        }

        /// <summary>
        ///     Creating new type, specifically for invoking the auto close callback on the window's thread.
        /// </summary>
        /// <param name="stateInfo">State object passed on by the timer.</param>
        private delegate void AutoCloseCallbackDelegate(object stateInfo);

        /// <summary>
        ///     Closes this window when the configured timer expires.
        /// </summary>
        /// <param name="stateInfo">State object passed on by the timer.</param>
        public void autoCloseCallback(object stateInfo)
        {
            // The timer fires on a thread-pool thread, and form properties such as Opacity must be
            // changed on the thread that owns the window.
            if (InvokeRequired)
            {
                try
                {
                    // It's on a different thread, so use Invoke.
                    var d = new AutoCloseCallbackDelegate(autoCloseCallback);
                    // Invoke blocks the timer thread until the fade-out on the UI thread has
                    // finished.
                    Invoke(d, new[] {stateInfo});
                }
                catch (Exception)
                {
                    // the window is gone (its handle destroyed): there is nothing left to close
                }
            }

                // It's on the same thread, no need for Invoke
            else
            {
                DoClose();
            }
        }

        /// <summary>
        ///     Clean up timer, if form is closed.
        /// </summary>
        /// <param name="sender">Sender of this method.</param>
        /// <param name="e">Additional args, whose type may vary.</param>
        private void SplashWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (autoCloseTimer != null)
            {
                // Stopping the timer before disposing keeps it from firing again. A callback
                // already in flight lands in the catch in autoCloseCallback.
                autoCloseTimer.Change(Timeout.Infinite, Timeout.Infinite);
                autoCloseTimer.Dispose();
            }
        }
    }
}
