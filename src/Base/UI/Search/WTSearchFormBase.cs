/*
 * Supplies the shared result plumbing for search and entry forms. Derived forms override
 * SelectedValue, and the base raises DataChanged, PrevNextItemChanged or Cancelled carrying that
 * value to subscribers. Confirming runs btnOK_ClickedProc, which sets DialogResult to OK and
 * raises DataChanged before closing. Cancel only raises Cancelled and leaves closing to the
 * caller. Two singleton settings objects are shared by all derived forms.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Search
{
   /// <summary>
   /// Search and Entry Forms inherit from this one - merely a basic routines and attributes are provided.
   /// </summary>
   public class WTSearchFormBase : WTChildForm, IDataSelector
   {
      private IContainer components;

      #region Events

      public event EventHandler<SearchValueEventArgs<object>> DataChanged;
      protected void OnDataChanged(SearchValueEventArgs<object> e)
      {
         DataChanged?.Invoke(this, e);
      }

      public event EventHandler<SearchValueEventArgs<object>> PrevNextItemChanged;
      protected void OnPrevNextItemChanged(SearchValueEventArgs<object> e)
      {
         PrevNextItemChanged?.Invoke(this, e);
      }

      /// <summary>
      /// Returns null here, so every event argument carries null unless a derived form overrides
      /// it, as the search form does with the first selected grid row.
      /// </summary>
      protected virtual object SelectedValue => null;
      #endregion Events

      #region Constructors
      protected WTSearchFormBase()
      {
         InitializeComponent();
      }
      #endregion Constructors

      protected static readonly TempSettings gTS = TempSettings.GetInstance();
      protected static readonly AppUserSelections AppUserSel = AppUserSelections.GetInstance();

      protected virtual void ChangeData()
      {
         // Set before the event is raised, so subscribers reading DialogResult during it already
         // see OK.
         DialogResult = DialogResult.OK;
         OnDataChanged(new SearchValueEventArgs<object>(SelectedValue));
      }

      protected virtual void btnOK_ClickedProc()
      {
         ChangeData();
         // Closing comes after ChangeData, so DataChanged handlers run while the form is still
         // open.
         Close();
      }

      /// <summary>
      /// Only raises Cancelled; the caller sets DialogResult and closes, as the search form's
      /// cancel handler does.
      /// </summary>
      protected void Cancel()
      {
         OnCancelled(new SearchValueEventArgs<object>(SelectedValue));
      }

      #region Cancel Event and EventHandlers

      public event EventHandler<SearchValueEventArgs<object>> Cancelled;

      private void OnCancelled(SearchValueEventArgs<object> e)
      {
         Cancelled?.Invoke(this, e);
      }

      #endregion Cancel Event and EventHandlers

      #region Dispose
      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         // The null check lets Dispose run when no designer components were ever created.
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }
      #endregion Dispose

      #region Component Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.SuspendLayout();
         // 
         // Titlebar
         // 
         Titlebar.Help = true;
         Titlebar.Location = new System.Drawing.Point(1, 1);
         Titlebar.Size = new System.Drawing.Size(282, 24);
         // 
         // WTViewContainer
         // 
         WTViewContainer.Location = new System.Drawing.Point(1, 25);
         WTViewContainer.Padding = new Padding(1);
         WTViewContainer.Size = new System.Drawing.Size(282, 236);
         // 
         // WTSearchFormBase
         // 
         ClientSize = new System.Drawing.Size(268, 223);
         this.Name = "WTSearchFormBase";
         this.Padding = new Padding(1);
         this.Tag = "/T";
         this.ResumeLayout(false);

      }
      #endregion Component Designer generated code
   }
}
