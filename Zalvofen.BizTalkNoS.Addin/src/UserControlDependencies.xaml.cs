/*
 * Shows an HTML report in a WPF WebBrowser and turns its links into actions that open files.
 * Content arrives through Initialize or the htmlReport setter, and once a page loads,
 * HtmlViewer_LoadCompleted attaches a click handler to every link. A click turns the href into a
 * local path and opens that file in the IDE through the stored DTE2 object. When no file exists at
 * that path, the folder or the raw text is copied to the clipboard instead. Clicks open nothing
 * until Initialize or appobject has supplied the DTE2 object.
 */
using System;
using System.IO;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows;
using EnvDTE80;
using System.Windows.Interop;
using System.Web;
using System.Diagnostics;




namespace Zalvofen.BizTalkNoS.Addin
{
    /// <summary>
    /// Interaction logic for UserControlDependencies.xaml
    /// </summary>
    public partial class UserControlDependencies : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Read only by HandleAnchorClick, and stays null until Initialize or appobject sets it.
        /// </summary>
        private EnvDTE80.DTE2 applicationObject = null;
        public UserControlDependencies()
        {
            InitializeComponent();
        }

        


        /// <summary>
        /// Write-only, and unlike Initialize it leaves applicationObject unchanged.
        /// </summary>
        public string htmlReport
        {
            set
            {
                this.htmlViewer.NavigateToString(value);
                
            }
        }

        public EnvDTE80.DTE2 appobject{
            set {
                applicationObject = value;
            }
        }

        public void Initialize(string htmlContent,EnvDTE80.DTE2 dte)
        {
            applicationObject = dte;
            htmlViewer.NavigateToString(htmlContent);
        }
        private void UserControlDependencies_Load(object sender, RoutedEventArgs e)
        {
            // Intended to be empty.
        }

        /// <summary>
        /// Runs after each navigation, so links are wired again whenever new content is shown. Any
        /// failure here appears as a message box rather than propagating.
        /// </summary>
        void HtmlViewer_LoadCompleted(object sender, NavigationEventArgs e)
        {
            try
            {
                var browser = ((WebBrowser)sender).Document;
                var anchors = ((mshtml.HTMLDocument)browser).links;
                foreach (mshtml.HTMLAnchorElement anchor in anchors)
                {
                    
                    // In C# 5 and later, foreach gives each iteration its own variable, so each
                    // handler passes its own link's href.
                    anchor.onclick = new Func<bool>(() => { HandleAnchorClick(anchor.href); return true; });
                }
            }
            catch (Exception ex)
            {
                GlobalHelper.message(ex.Message, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }

        private void HandleAnchorClick(string href)
        {
             
            string filename = HttpUtility.UrlDecode(href).Replace("/", "\\").Replace("file:\\\\\\", "").Replace("about:****", "").Replace("#", "");

            try
            {
                if (System.IO.File.Exists(filename))
                {
                    // The null-conditional call means nothing happens, and no message appears,
                    // when no DTE object is set.
                    applicationObject?.ItemOperations.OpenFile(filename, "{00000000-0000-0000-0000-000000000000}");
                }
                else
                {
                    HandleInvalidPath(filename);
                }
            }
            catch (Exception ex)
            {
                GlobalHelper.message(ex.Message, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }

        private void HandleInvalidPath(string filename)
        {
            try
            {
                


                // If this call or the clipboard write throws, the outer catch copies the full
                // filename instead.
                string path = Path.GetDirectoryName(filename);
                Clipboard.SetText(path);

                if (IsUri(filename))
                {
                    try
                    {
                        // Starts the directory rather than the file itself.
                        Process.Start(path);
                    }
                    catch
                    {
                        MessageBox.Show("No application associated with this URI. Path copied to Clipboard.");
                    }
                }
                else
                {
                    MessageBox.Show("Path copied to Clipboard.");
                }
            }
            catch
            {
                Clipboard.SetText(filename);
                MessageBox.Show("URI copied to Clipboard.");
            }
        }

        /// <summary>
        /// Tests only whether the Uri constructor accepts the string: an absolute path such as
        /// "C:\x.xsd" passes, while a relative one such as "a\b.xsd" fails.
        /// </summary>
        private bool IsUri(string uri)
        {
            try
            {
                new Uri(uri);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
