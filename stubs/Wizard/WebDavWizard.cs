// Stand-in for the vendor's licence registration wizard: it registers no licence.
using System.Windows.Forms;

namespace ITHit.WebDAV.Server.Wizard5_6_3502_15
{
    public static class WebDavWizard
    {
        /// <summary>
        /// Shows one window saying that no licence was registered, and returns when it is closed.
        /// </summary>
        public static void RegistrationRun()
        {
            MessageBox.Show("This is a stand-in for the licence registration wizard. No licence was registered.",
                "Registration wizard stand-in");
        }
    }
}
