using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

using DataVectorInterfaces;
using DataVectorBaseItems;
using DisplayInterfaces;
using Display2DTools;

namespace Display2D
{
	/// <summary>
	/// Designer for the Display2DFrame control. Fills the control with sample
	/// curves at design time.
	/// </summary>
	public class Display2DFrameDesigner : System.Windows.Forms.Design.ControlDesigner
	{
		Display2DFrame m_Display2DFrame;
		System.ComponentModel.Design.DesignerVerbCollection verbs;

		public Display2DFrameDesigner()
		{}

		public override void DoDefaultAction()
		{
		}

		public override void Initialize(System.ComponentModel.IComponent component)
		{
			m_Display2DFrame = component as Display2DFrame;
			if (m_Display2DFrame == null)
			{
				// On a wrong component type the error is shown and initialization stops, so the
				// base designer is never initialized and no sample curves are added.
				DisplayError(new System.ArgumentException("Tried to use the Display2DFrameDesigner with a class that does not inherit from Display2DFrame.", "component"));
				return;
			}

			GeneralContinuousDataVector gcdvCurve1 = new GeneralContinuousDataVector();
			m_Display2DFrame.AddDataVector(gcdvCurve1);

			// and another
			GeneralContinuousDataVector gcdvCurve2 = new GeneralContinuousDataVector();
			gcdvCurve2.CreateNewCurve(15, 0.2, 0.25);
			gcdvCurve2.Title = "Second curve";
			m_Display2DFrame.AddDataVector(gcdvCurve2);

			// and yet another
			GeneralContinuousDataVector gcdvCurve3 = new GeneralContinuousDataVector();
			gcdvCurve3.CreateNewCurve(20, 0.8, 0.25);
			gcdvCurve3.Title = "Third curve";
			m_Display2DFrame.AddDataVector(gcdvCurve3);

			m_Display2DFrame.SetLimits(0, 3.5, 1, -1);

			m_Display2DFrame.FullDisplayCurves();
			m_Display2DFrame.FullScaleCurves();

			// The sample curves and limits are set up before the base designer runs.
			base.Initialize(component);

			// The frame hears when a component leaves the form, to let go of its image list.
			IComponentChangeService changeService = (IComponentChangeService)GetService(typeof(IComponentChangeService));
			if (changeService != null)
				changeService.ComponentRemoved += new ComponentEventHandler(ComponentRemoved);
		}

		protected override void Dispose(bool disposing)
		{
			IComponentChangeService changeService = (IComponentChangeService)GetService(typeof(IComponentChangeService));
			if (disposing && changeService != null)
				changeService.ComponentRemoved -= new ComponentEventHandler(ComponentRemoved);
			base.Dispose(disposing);
		}

		public override DesignerVerbCollection Verbs
		{	// tell the IDE that we have verbs available (displays at designtime if you right
			// click the control)
			get
			{
				// The collection is created once on first request and then reused.
				if (verbs==null)
				{
					verbs = new DesignerVerbCollection();
				}
				return verbs;
			}
		}
        
		private void ComponentRemoved(object sender, ComponentEventArgs cea)
		{	// ok, something has been removed, see if it was the ToolBarImageList
			// Both sides are compared as references, so any other removed component leaves the
			// frame untouched.
			if (cea.Component==m_Display2DFrame.ToolBarImageList)
			{	// yep it was, update the designer
				// The property is cleared between the change events, so the designer records the
				// removed component as the old value and null as the new one.
				RaiseComponentChanging(TypeDescriptor.GetProperties(Control)["ToolBarImageList"]);
				m_Display2DFrame.ToolBarImageList = null;
				RaiseComponentChanged(TypeDescriptor.GetProperties(Control)["ToolBarImageList"], cea.Component, null);
			}
		}
	}
}
