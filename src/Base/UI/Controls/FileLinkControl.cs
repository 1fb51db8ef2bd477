/*
 * Shows a file path as a clickable link that can be switched into a text box for editing. SetLink
 * is the one place where the text is trimmed, copied to both the label and the text box, and given
 * its link target. SetLink raises LinkChanged when the label text differs from the new text, and
 * FileLink, ToggleEditMode and the label's TextChanged all route through it. EditMode decides
 * which child is enabled and on top, and the Validated handler commits the text when it runs
 * during editing.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
    public partial class FileLinkControl : UserControl
    {
        public FileLinkControl()
        {
            InitializeComponent();
            EditMode = false;
            UpdateControlVisibility();
            // Data bindings target the label, so text pushed through a binding is fed back through
            // SetLink to be trimmed and to refresh the link area.
            DataBoundControl.TextChanged += ( sender, _ ) => FileLink = ((Control)sender).Text;
        }

        private bool EditMode;

        private void UpdateControlVisibility()
        {
            txtLink.Enabled           = EditMode;
            txtLink.BackColor = lnkLink.BackColor;

            lnkLink.Visible           = !EditMode;

            if ( EditMode )
            {
                txtLink.BringToFront();
                lnkLink.SendToBack();
            } else
            {
                txtLink.SendToBack();
                lnkLink.BringToFront();
                ShowLine();
            }
        }

        private void ShowLine()
        {
        }

        public Control DataBoundControl { get { return lnkLink; } }

        public event EventHandler<ValueEventArgs<string>> LinkChanged;

        private void SetLink( string link )
        {
            string prevLink = lnkLink.Text;
            link = link?.Trim() ?? string.Empty;
            lnkLink.Text = txtLink.Text = link;
            // Links are rebuilt each time so that the single link always spans the whole text; an
            // empty path gets no link at all, so nothing can be clicked.
            lnkLink.Links.Clear();
            if ( link.Any() )
            {
                lnkLink.Links.Add(0, link.Length, link);
            }
            if ( prevLink != link )
            {
                LinkChanged?.Invoke(this, new ValueEventArgs<string>( link ));
            }
        }

        public string FileLink
        {
            get
            {
                return EditMode ? txtLink.Text : lnkLink.Text;
            }
            set => SetLink( value );
        }


        public bool ToggleEditMode()
        {
            // Leaving edit mode commits the typed text through SetLink.
            if ( EditMode )
            {
                SetLink( txtLink.Text );
            } else
            {
                lnkLink.Text =  txtLink.Text;
                txtLink.Focus();
            }
            EditMode = !EditMode;
            UpdateControlVisibility();
            this.Focus();
            return EditMode;
        }

        private void lnkLink_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
        {
            OpenLink(e.Link.LinkData.ToString());
        }

        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        public static void OpenLink( string link )
        {
            // Environment variables are expanded first. If the result is not an existing file, it
            // is tried relative to WTDataPaths.FileServerPath, and if that fails too, the expanded
            // text itself is passed to Process.Start unchanged.
            string linkNormalized = (!string.IsNullOrEmpty( link )) ? Environment.ExpandEnvironmentVariables( link ) : link;
            string actualLocalFile;
            if ( File.Exists( linkNormalized ) )
            {
                actualLocalFile = linkNormalized;
            } else
            {
	            try
	            {
		            actualLocalFile = Path.Combine( WTDataPaths.FileServerPath, linkNormalized );
	            }
	            catch ( Exception )
	            {
		            actualLocalFile = null;
                }
                if ( !File.Exists( actualLocalFile ) )
                {
                    actualLocalFile = null;
                }

            }
            try
            {
                Process.Start( actualLocalFile ?? linkNormalized );
            }
            catch ( System.ComponentModel.Win32Exception e )
            {
                log.Error( $"{e.Message}. File extension={Path.GetExtension( linkNormalized )}" );
            }
        }

        private void FileLinkControl_Validated( object sender, EventArgs e )
        {
            if ( EditMode )
            {
                ToggleEditMode();
            }
        }

        private void FileLinkControl_Paint(object sender, PaintEventArgs e)
        {
            // Widths are reapplied on every paint, which keeps the label two pixels narrower than
            // the control.
            lnkLink.Width = Width - 2;
            txtLink.Width = Width;
        }
    }
}
