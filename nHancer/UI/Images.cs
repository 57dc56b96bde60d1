/*
 * Loads the program's pictures and icon from resources embedded in the assembly.
 */
using System.Drawing;
using System.IO;

namespace nHancer.UI
{
    /// <summary>
    ///     The program's images, embedded as nHancer.UI.Images.&lt;file&gt; (UI/Images).
    /// </summary>
    internal class Images
    {
        private static Stream Load(string name)
        {
            // The name must match the full embedded name, case included, e.g.
            // nHancer.UI.Images.SLILogo.png.
            return typeof(Images).Assembly.GetManifestResourceStream("nHancer.UI.Images." + name);
        }

        /// <summary>
        /// Each property read builds a new Bitmap from a fresh stream, so every caller gets its own
        /// instance.
        /// </summary>
        internal static Bitmap nHancer_About { get { return new Bitmap(Load("nHancer_About.png")); } }

        internal static Bitmap nHancer_Logo { get { return new Bitmap(Load("nHancer_Logo.png")); } }

        internal static Bitmap WarningImage { get { return new Bitmap(Load("WarningImage.png")); } }

        internal static Bitmap SLILogo { get { return new Bitmap(Load("SLILogo.png")); } }

        internal static Icon nHancerIcon { get { return new Icon(Load("nHancer.ico")); } }
    }
}
