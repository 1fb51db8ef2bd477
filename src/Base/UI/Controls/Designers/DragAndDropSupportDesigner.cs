using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace GalviDex.Base.UI.Controls.Designers
{
    /// <summary>
    /// Base for designers of controls that host an inner FlowLayoutPanel. Subclasses supply the
    /// panel and its name, and toolbox drops are redirected into that panel.
    /// </summary>
    public class DragAndDropSupportDesigner : ParentControlDesigner
	{
		// holds host to create our designers and components 
		private IDesignerHost _host = null;
		/// <summary>
		/// Represents the container into which ControlDesigner is activated in case of drag and drop support
		/// </summary>
		protected virtual FlowLayoutPanel ControlsContainer => null;
		/// <summary>
		/// Represents the container into which ControlDesigner is activated in case of drag and drop support
		/// </summary>
		protected virtual String ControlsContainerName => null;

		/// <summary> 
		/// This method is used to initialize the designer. It is called right 
		/// after the control the designer is designing is sited. 
		/// </summary> 
		public override void Initialize(IComponent component) 
		{ 
			// always call base first. 
			base.Initialize(component); 

			// obtain the host service 
			_host = GetService(typeof(IDesignerHost)) as IDesignerHost; 

            // The subclasses read ControlsContainer from Control, so the container is set up only
            // once the designed control is available.
            if (Control != null)
            {
                // Makes the inner panel a design surface of its own, so controls can be dropped
                // onto it and selected inside it.
                EnableDesignMode(ControlsContainer, ControlsContainerName);

                // prevent Dock' ing/Anchor' ing of children at design time

                PropertyDescriptor prop = TypeDescriptor.GetProperties(ControlsContainer)["Locked"];
                // Locked is added by the designer and may be absent; in that case the panel stays
                // unlocked.
                if (prop != null)
                {
                    prop.SetValue(ControlsContainer, true);
                }
            }
        }

		/// <summary> 
		/// This method is invoked when a control is being dragged and dropped onto the control
		/// that this designer is managing. The control is created inside the controls container instead.
		/// </summary> 
		protected override IComponent[] CreateToolCore(ToolboxItem tool, int x, int y, int width, int height, bool hasLocation, bool hasSize) 
		{

            // The component is created through the inner panel's designer, so it lands in the
            // panel and not on the outer control. Returning null reports no components created by
            // this designer.
            ParentControlDesigner designer = _host.GetDesigner(ControlsContainer) as ParentControlDesigner;
			InvokeCreateTool(designer, tool); 
			return null; 
		} 

		/// <summary> 
		/// This method indicates how many internal control designers we have. 
		/// </summary> 
		public override int NumberOfInternalControlDesigners() 
		{ 
			// we just have one 
			return 1; 
		} 

		/// <summary> 
		/// This method will return the designer at the index specified by the 
		/// internalControlIndex parameter. internalControlIndex is a value from 
		/// 0 to NumberOfInternalControlDesigners() - 1. 
		/// </summary> 
		public override ControlDesigner InternalControlDesigner(int internalControlIndex) 
		{ 
			// if the user is requesting the first (and only) internal control designer 
			if (internalControlIndex == 0) 
			{ 
				//  return the panel designer 
                return _host.GetDesigner(ControlsContainer) as ControlDesigner;
			} 

			// we only have one internal control, so if another index is 
			// asked for, return null
			return null; 
		} 

		/// <summary> 
		/// Returns the controls placed in the controls container as associated components.
		/// A copy of the controls collection is returned, so the designer runtime does not
		/// remove them from the container.
		/// </summary> 
		public override ICollection AssociatedComponents 
		{ 
			get 
			{ 
				// check if the control is null 
				if (ControlsContainer != null)
                { 
                    // create a new list of the correct size 
                    List<Control> comps = new List<Control>(ControlsContainer.Controls.Count); 

					// Copy over all the items 
                    for (int i = 0; i < ControlsContainer.Controls.Count; i++) 
					{ 
                        comps.Add(ControlsContainer.Controls[i]); 
					} 

					// return the list to the designer runtime 
					return comps; 
				} 

				// if the control is null, return an empty array, don't return null 
				return new Control[0]; 
			} 
		} 
	}
}
