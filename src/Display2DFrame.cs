/*
 * Hosts a 2-D curve plot as one composite WinForms control: a curve area with a Y axis on each
 * side, an X axis below it, and a bottom strip holding a tool bar, an x-view control and a button
 * that slides that strip in and out. Most public members forward to one child control. The add,
 * limit and scaling methods first change the curve control and then push the resulting X and Y
 * ranges to the x-view, so the two stay in step. UpdateToolSizes places every child from the axes'
 * minimum sizes and the frame and border gap, and it runs again after any change that can alter
 * those sizes. The m_DisableUpdate flag holds back repaints while several changes are made. Mouse,
 * key, selection and tool-bar events from the children become tool handling on the curve control
 * and are raised again as this control's own events.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.ComponentModel.Design;

using NorleriaDefines;
using DisplayInterfaces;
using DataVectorInterfaces;
using ParamObj;
using Display2DControls;
using Display2DTools;

namespace Display2D
{
    /// <summary>
    /// Composite plot control. The Designer attribute attaches Display2DFrameDesigner as its
    /// design-time designer. The frame paints only its own background and border; the curve area,
    /// the axes, the tool bar and the x-view are child controls that draw themselves and are placed
    /// by UpdateToolSizes.
    /// </summary>
    [Designer(typeof(Display2DFrameDesigner))]
    public class Display2DFrame : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Container that owns the image lists, factories, timer and tooltip created in
        /// InitializeComponent and the constructor. Dispose releases all of them through this one
        /// container.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private ImageList imageListToolbar;

        /// <summary>
        /// True between a mouse press and release on the curve control. OnDragOver sends drag moves
        /// to the curve control only while this is set.
        /// </summary>
        private bool m_MouseDown = false;
        /// <summary>
        /// Brush for the full-size background fill in OnPaint and Draw. OnBackColorChanged disposes
        /// it and builds a new one, so it always matches BackColor.
        /// </summary>
        private Brush m_BkgBrush = null;
        /// <summary>
        /// Pen for the outer frame rectangle. Its width is m_FrameThickness * m_Factor, and it is
        /// rebuilt whenever FrameThickness changes.
        /// </summary>
        private Pen m_DrawPen = null;
        /// <summary>
        /// Frame line width in pixels. When ShowFrame is true, UpdateToolSizes uses it as the base
        /// of the gap that every child is inset by.
        /// </summary>
        private int m_FrameThickness = 1;
        /// <summary>
        /// Extra inset for the control's BorderStyle, recomputed on each layout pass: Fixed3D gives
        /// 4, FixedSingle 2 and None 0. timerSlider_Tick reads the last computed value, so it is
        /// current only after UpdateToolSizes has run.
        /// </summary>
        private int m_BorderThickness = 0;
        /// <summary>
        /// When false, no frame rectangle is drawn and UpdateToolSizes drops both the frame and the
        /// border from the gap.
        /// </summary>
        private bool m_ShowFrame = true;
        /// <summary>
        /// Multiplier on the frame pen width. In the code shown it stays at 1.0, so the pen width
        /// equals m_FrameThickness.
        /// </summary>
        private float m_Factor = 1.0F;
        /// <summary>
        /// Small range view in the bottom strip. It shows the data of the most recently added or
        /// selected curve and the current display window, and raises events when the user changes
        /// the X or Y limits through it.
        /// </summary>
        private XViewControl xViewControl;
        private CurveFactory curveFactory;
        private AxisFactory axisFactory;

        /// <summary>
        /// Factory that AddToolControl asks for drawing tools. The constructor and the
        /// ToolBarFactory setter both fall back to the built-in toolFactory, so only an outside
        /// assignment of null through a path other than the setter could leave it null.
        /// </summary>
        private IToolFactory m_ToolBarFactory = null;
        private ToolFactory toolFactory;
        private ToolBarControl toolBarControl;
        /// <summary>
        /// Set to false while the bottom strip is sliding, so OnPaint skips all drawing until
        /// timerSlider_Tick ends the slide and sets it back.
        /// </summary>
        private bool m_AllowPaint = true;
        /// <summary>
        /// True when the bottom strip is slid off to the right. UpdateToolSizes then gives the
        /// curve area the strip's height and moves the slide button to the lower-right corner.
        /// </summary>
        private bool m_XViewHidden = false;
        /// <summary>
        /// Backing values for the visibility properties. UpdateToolSizes reads them to zero the
        /// space of any hidden axis, tool bar or x-view.
        /// </summary>
        private bool m_YShowAxis = true;
        private bool m_YShowAxisRight = true;
        private bool m_XShowAxis = true;
        private bool m_ShowToolBarControl = true;
        private bool m_ShowXViewControl = true;

        /// <summary>
        /// Direction of the strip animation driven by timerSlider_Tick. MoveLeft brings the strip
        /// back into view, MoveRight pushes it out past the right edge, and Idle means no slide is
        /// running.
        /// </summary>
        public enum ToolSliderMoveTypes
        {
            Idle = 0,
            MoveLeft =1,
            MoveRight =2,
        }

        /// <summary>
        /// Current slide direction. buttonXViewSlide_Click sets it, and timerSlider_Tick resets it
        /// to Idle when the slide ends.
        /// </summary>
        private ToolSliderMoveTypes m_ToolSliderMove = ToolSliderMoveTypes.Idle;

        /// <summary>
        /// Tooltip text for the slide button. It is applied again when a slide ends, because the
        /// tooltip is set to this value on every completed slide.
        /// </summary>
        private string m_XViewSliderToolTip = "";
        /// <summary>
        /// When true, the curve area, the Y axis and the X axis grow or shrink one pixel per timer
        /// tick during a slide. When false, the curve area is resized once at the start of a
        /// slide-in, and at the end of a slide-out by UpdateToolSizes.
        /// </summary>
        private bool m_SlideDisplay = false;
        /// <summary>
        /// When true, most add, limit and redraw-request paths skip Refresh. The ranged
        /// AddDataVector and AddDataHolder overloads set it for their whole run and restore the
        /// caller's value afterwards.
        /// </summary>
        private bool m_DisableUpdate = false;
        /// <summary>
        /// The frame's own context menu, saved the first time the curve control asks for a
        /// different one, so that it can be put back later.
        /// </summary>
        private ContextMenuStrip m_ContextMenuStrip;
        /// <summary>
        /// True while a menu from the curve control is in place of the saved one. It ensures the
        /// original is saved only once and restored only once.
        /// </summary>
        private bool m_ContextMenuStripChanged = false;

        /// <summary>
        /// Last scaling mode that was applied. Every explicit limit change, and any X or Y change
        /// made through the x-view, sets it back to Manual.
        /// </summary>
        DisplayScaleModes m_DisplayScaleMode = DisplayScaleModes.Manual;        

        #region Public delegates

        /// <summary>
        /// Raised from OnDragEnter with the drag arguments unchanged, so a host can set the allowed
        /// drop effect.
        /// </summary>
        public delegate void DragEnterHandler(DragEventArgs e);
        public event DragEnterHandler OnDragEnterHandler;

        /// <summary>
        /// Raised from OnDragDrop only when the dropped data vector is not already shown as a
        /// curve.
        /// </summary>
        public delegate void DragDropHandler(DragEventArgs e);
        public event DragDropHandler OnDragDropHandler;

        /// <summary>
        /// Raised after the curve control reports a new selected curve, once the x-view has been
        /// switched to that curve's data.
        /// </summary>
        public delegate void ChangeSelectedHandler(DataVectorInterfaces.IDataVector DataVector);
        public event ChangeSelectedHandler OnChangeSelectedHandler;

        /// <summary>
        /// Raised after a tool-bar click has been applied through ActiveToolType. It carries the
        /// tool type as an int.
        /// </summary>
        public delegate void ChangeActiveToolbarHandler(int newToolType);
        public event ChangeActiveToolbarHandler OnChangeActiveToolbarHandler;

        /// <summary>
        /// Raised by each AddDataVector overload after the data reaches the curve control. The list
        /// overload raises it once, for the last vector only.
        /// </summary>
        public delegate void AddDataVectorHandler(IDataVector DataVector);
        public event AddDataVectorHandler OnAddDataVectorHandler;

        /// <summary>
        /// Raised by the AddDataHolder overloads, and only when the holder's Data is an IDataVector
        /// and was added.
        /// </summary>
        public delegate void AddDataHolderHandler(NorleriaDefines.IDataHolder DataHolder);
        public event AddDataHolderHandler OnAddDataHolderHandler;

        /// <summary>
        /// Relays the data-space position that the curve control reports, with no change.
        /// </summary>
        public delegate void CurrentPositionHandler(double X, double Y);
        public event CurrentPositionHandler OnCurrentPositionHandler;

        /// <summary>
        /// Raised only when the user changes the X range through the x-view while at least one
        /// curve exists. SetXLimits and the scaling methods do not raise it.
        /// </summary>
        public delegate void XLimitsChangedHandler(double Left, double Right);
        public event XLimitsChangedHandler OnXLimitsChangedHandler;

        /// <summary>
        /// Kept here and copied to the curve control both in the constructor and in the
        /// ShowSecurityAttributes setter.
        /// </summary>
        private bool m_ShowSecurityAttributes = false;

        #endregion

        /// <summary>
        /// Tooltip for the slide button. It is created in the constructor with the shared
        /// container, so it is disposed with the other components.
        /// </summary>
        ToolTip m_toolTipViewFinder;
        /// <summary>
        /// The three axis controls. The X axis and the left Y axis are bound to the curve control
        /// in InitializeComponent. UpdateToolSizes sizes all three from their minimum sizes.
        /// </summary>
        private AxisControl axisControlY;
        private AxisControl axisControlX;
        private CurveControl curveControl;
        private AxisControl axisControlYRight;
        /// <summary>
        /// Drives the strip slide animation. buttonXViewSlide_Click sets a 10 ms interval and
        /// enables it, and timerSlider_Tick turns it off when the strip reaches its end position.
        /// </summary>
        private System.Windows.Forms.Timer timerSlider;
        /// <summary>
        /// Toggles the bottom strip. Its image shows an arrow whose direction UpdateToolSizes picks
        /// from m_XViewHidden.
        /// </summary>
        private Button buttonXViewSlide;
        private ImageList imageListNewTools;

        /// <summary>
        /// Builds the child controls, then wires every child event to this frame. Curve-control
        /// mouse and key input goes to the tool handlers, while input from the other children is
        /// only raised again on the frame.
        /// </summary>
        public Display2DFrame()
        {
            // This call is required by the Windows.Forms Designer.
            m_BkgBrush = new SolidBrush(this.BackColor);
            // The brush and pen are made before InitializeComponent, so property changes that
            // InitializeComponent applies (such as BackColor) find a brush that OnBackColorChanged
            // can dispose and replace.
            m_DrawPen = new Pen(Color.Black, m_FrameThickness * m_Factor);

            // Creates and configures every child control. All the wiring below depends on those
            // fields being set.
            InitializeComponent();

            // The built-in factory from InitializeComponent becomes the default source of drawing
            // tools for AddToolControl.
            m_ToolBarFactory = toolFactory;

            //////////////////////////////////////////////////////
            // Set the Mouse Event Handlers
            //////////////////////////////////////////////////////
          
            axisControlX.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Control_MouseDown);
            // Mouse events from the axes, the tool bar and the x-view go to
            // Control_MouseDown/Move/Up, which only raise the frame's own mouse events with the
            // child's coordinates. They never reach the drawing tools.
            axisControlY.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Control_MouseDown);
            axisControlYRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Control_MouseDown);            
            toolBarControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Control_MouseDown);
            xViewControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Control_MouseDown);
            
            // Only the curve control's mouse and key input feeds the drawing tools, through the
            // handlers below, which also keep m_MouseDown current for OnDragOver.
            curveControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDownEventsHandler);

            axisControlX.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Control_MouseMove);
            axisControlY.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Control_MouseMove);
            axisControlYRight.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Control_MouseMove);            
            toolBarControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Control_MouseMove);
            xViewControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Control_MouseMove);
        
            curveControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MouseMoveEventsHandler);

            axisControlX.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Control_MouseUp);
            axisControlY.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Control_MouseUp);
            axisControlYRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Control_MouseUp); 
            toolBarControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Control_MouseUp);
            xViewControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Control_MouseUp);
            
            curveControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MouseUpEventsHandler);
            curveControl.KeyDown += new KeyEventHandler(KeyDownEventsHandler);
            // Pushes the default of false held in m_ShowSecurityAttributes, so the curve control
            // and the property agree from the start.
            curveControl.ShowSecurityAttributes = m_ShowSecurityAttributes;
            curveControl.BackColor = this.BackColor;
            // Opaque and AllPaintingInWmPaint stop Windows from erasing the background separately.
            // OnPaint must therefore fill the whole client area itself, and double buffering
            // avoids flicker during the slide and resizes.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);            

            // The curve control asks the frame to repaint through this event. CurvesParentRedraw
            // honours m_DisableUpdate, which is how batched adds hold back intermediate repaints.
            curveControl.OnParentRedraw += new CurveControl.ParentRedraw(CurvesParentRedraw);
            curveControl.OnChangeSelectedCurveHandler += new CurveControl.ChangeSelectedCurveHandler(curveControl_OnChangeSelectedCurveHandler);
            curveControl.OnChangeContextMenuHandler += new ChangeContextMenuHandler(curveControl_OnChangeContextMenuHandler);
            curveControl.OnCurrentPositionHandler += new CurveControl.CurrentPositionHandler(curveControl_OnCurrentPositionHandler);
            toolBarControl.OnToolBarChangeHandler += new ToolBarControl.ToolBarChangeHandler(toolBarControl_OnToolBarChangeHandler);

            // Range edits made in the x-view are applied to the curve control by these handlers,
            // closing the loop with the methods that push curve limits into the x-view.
            xViewControl.OnXViewXLimitsChangeHandler += new XViewControl.XViewXLimitsChangeHandler(xViewControl_OnXViewXLimitsChangeHandler);
            xViewControl.OnXViewYLimitsChangeHandler += new XViewControl.XViewYLimitsChangeHandler(xViewControl_OnXViewYLimitsChangeHandler);

            xViewControl.BackColor = SystemColors.Control;
            // The x-view receives the curve control's per-axis scale ranges, so both work from the
            // same range set.
            xViewControl.ScaleRanges = curveControl.ScaleRanges;

            // Annotation layer added as a meta object of the curve control, with editing on, so
            // annotation tools have a layer to draw into.
            AnnotationDrawObjects drawObjects = new AnnotationDrawObjects();

            if (drawObjects != null)
            {
                drawObjects.AllowEdit = true;
                curveControl.AddMetaObject(drawObjects);
            }

            // The slide-button tooltip can only be set here, after InitializeComponent has created
            // the button. XViewSliderToolTip sets it again on change.
            this.m_toolTipViewFinder = new System.Windows.Forms.ToolTip(components);
            this.m_toolTipViewFinder.SetToolTip(this.buttonXViewSlide, this.m_XViewSliderToolTip);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Standard component cleanup: the container disposes the factories, image lists, timer
            // and tooltip it owns.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            // The brush and pen belong to no container, so they are released here explicitly.
            if (disposing)
            {
                m_BkgBrush.Dispose();
                m_DrawPen.Dispose();
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Display2DFrame));
            DataVectorBaseItems.GeneralContinuousDataVector generalContinuousDataVector1 = new DataVectorBaseItems.GeneralContinuousDataVector();
            this.imageListToolbar = new System.Windows.Forms.ImageList(this.components);
            this.xViewControl = new Display2DTools.XViewControl();
            this.curveFactory = new Display2DControls.CurveFactory(this.components);
            this.axisFactory = new Display2DControls.AxisFactory(this.components);
            this.toolFactory = new Display2DTools.ToolFactory(this.components);
            this.toolBarControl = new Display2DTools.ToolBarControl();
            this.imageListNewTools = new System.Windows.Forms.ImageList(this.components);
            this.axisControlY = new Display2DControls.AxisControl();
            this.axisControlX = new Display2DControls.AxisControl();
            this.curveControl = new Display2DControls.CurveControl();
            this.axisControlYRight = new Display2DControls.AxisControl();
            this.timerSlider = new System.Windows.Forms.Timer(this.components);
            this.buttonXViewSlide = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // imageListToolbar
            // 
            this.imageListToolbar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListToolbar.ImageStream")));
            this.imageListToolbar.TransparentColor = System.Drawing.Color.Fuchsia;
            this.imageListToolbar.Images.SetKeyName(0, "A_Unselect.bmp");
            this.imageListToolbar.Images.SetKeyName(1, "B_Unselect.bmp");
            this.imageListToolbar.Images.SetKeyName(2, "C_Unselect.bmp");
            this.imageListToolbar.Images.SetKeyName(3, "D_Unselect.bmp");
            this.imageListToolbar.Images.SetKeyName(4, "E_Unselect.bmp");
            this.imageListToolbar.Images.SetKeyName(5, "F_Unselect.bmp");
            // 
            // xViewControl
            // 
            resources.ApplyResources(this.xViewControl, "xViewControl");
            this.xViewControl.BackgroundColor = System.Drawing.Color.White;
            this.xViewControl.DialToolTipText = "";
            this.xViewControl.DrawColor = System.Drawing.Color.Blue;
            this.xViewControl.Name = "xViewControl";
            this.xViewControl.PanToolTipText = "";
            this.xViewControl.ShowArrows = true;
            this.xViewControl.XZoomToolTipText = "";
            this.xViewControl.YZoomToolTipText = "";
            // 
            // toolBarControl
            // 
            this.toolBarControl.ActiveTool = ((DisplayInterfaces.DisplayToolTypes)(1));
            resources.ApplyResources(this.toolBarControl, "toolBarControl");
            this.toolBarControl.Name = "toolBarControl";
            this.toolBarControl.ToolBarImageList = this.imageListNewTools;
            // 
            // imageListNewTools
            // 
            this.imageListNewTools.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListNewTools.ImageStream")));
            this.imageListNewTools.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListNewTools.Images.SetKeyName(0, "Arrow button.png");
            this.imageListNewTools.Images.SetKeyName(1, "Button 1.png");
            this.imageListNewTools.Images.SetKeyName(2, "Button 2.png");
            this.imageListNewTools.Images.SetKeyName(3, "Button 3.png");
            this.imageListNewTools.Images.SetKeyName(4, "Button 4.png");
            this.imageListNewTools.Images.SetKeyName(5, "Text button.png");
            this.imageListNewTools.Images.SetKeyName(6, "Button 5.png");
            this.imageListNewTools.Images.SetKeyName(7, "Button 6.png");
            // 
            // axisControlY
            // 
            resources.ApplyResources(this.axisControlY, "axisControlY");
            this.axisControlY.AxisColor = System.Drawing.Color.Black;
            this.axisControlY.AxisFactory = this.axisFactory;
            this.axisControlY.AxisStyle = ((DisplayInterfaces.DisplayAxisStyles)(1));
            this.axisControlY.AxisTitleLong = "Amplitude of sin wave";
            this.axisControlY.AxisTitleShort = "Amplitude";
            this.axisControlY.AxisType = DisplayInterfaces.DisplayAxisTypes.Left;
            this.axisControlY.BackColor = System.Drawing.Color.White;
            this.axisControlY.BarWidth = 1;
            this.axisControlY.BottomMargin = 0;
            this.axisControlY.First = -1D;
            this.axisControlY.Last = 1D;
            this.axisControlY.LeftMargin = 0;
            this.axisControlY.MajorTicHeight = 1;
            this.axisControlY.MaximumSizeText = "10000.00";
            this.axisControlY.MinorTicHeight = 1;
            this.axisControlY.Name = "axisControlY";
            this.axisControlY.RightMargin = 0;
            this.axisControlY.ShowAxisTitle = true;
            this.axisControlY.ShowAxisValues = true;
            this.axisControlY.ShowMajorTics = true;
            this.axisControlY.ShowMinorTics = true;
            this.axisControlY.StackCount = 1;
            this.axisControlY.StackDividerSize = 0;
            this.axisControlY.TextColor = System.Drawing.Color.Black;
            this.axisControlY.TicColor = System.Drawing.Color.Black;
            this.axisControlY.TicWidth = 1F;
            this.axisControlY.TopMargin = 0;
            // 
            // axisControlX
            // 
            resources.ApplyResources(this.axisControlX, "axisControlX");
            this.axisControlX.AxisColor = System.Drawing.Color.Black;
            this.axisControlX.AxisFactory = this.axisFactory;
            this.axisControlX.AxisStyle = ((DisplayInterfaces.DisplayAxisStyles)(1));
            this.axisControlX.AxisTitleLong = "Angle (radians)";
            this.axisControlX.AxisTitleShort = "Angle";
            this.axisControlX.AxisType = DisplayInterfaces.DisplayAxisTypes.Bottom;
            this.axisControlX.BackColor = System.Drawing.Color.White;
            this.axisControlX.BarWidth = 1;
            this.axisControlX.BottomMargin = 0;
            this.axisControlX.First = 0D;
            this.axisControlX.Last = 31.101767270539035D;
            this.axisControlX.LeftMargin = 70;
            this.axisControlX.MajorTicHeight = 1;
            this.axisControlX.MaximumSizeText = "10000.00";
            this.axisControlX.MinorTicHeight = 1;
            this.axisControlX.Name = "axisControlX";
            this.axisControlX.RightMargin = 0;
            this.axisControlX.ShowAxisTitle = true;
            this.axisControlX.ShowAxisValues = true;
            this.axisControlX.ShowMajorTics = true;
            this.axisControlX.ShowMinorTics = true;
            this.axisControlX.StackCount = 1;
            this.axisControlX.StackDividerSize = 3;
            this.axisControlX.TextColor = System.Drawing.Color.Black;
            this.axisControlX.TicColor = System.Drawing.Color.Black;
            this.axisControlX.TicWidth = 1F;
            this.axisControlX.TopMargin = 0;
            // 
            // curveControl
            // 
            this.curveControl.AllowScrollBarSpace = false;
            resources.ApplyResources(this.curveControl, "curveControl");
            this.curveControl.AutoFullScale = false;
            this.curveControl.BackColor = System.Drawing.Color.White;
            this.curveControl.BackgroundSelectedColor = System.Drawing.Color.Cornsilk;
            this.curveControl.ButtonToolTipClose = "";
            this.curveControl.ButtonToolTipOpen = "";
            this.curveControl.ChangedDataText = "Unsaved data does not match signed file.";
            this.curveControl.CurveFactory = this.curveFactory;
            this.curveControl.DefaultXLeft = 0D;
            this.curveControl.DefaultXRight = 100D;
            this.curveControl.DefaultXTitleLong = "";
            this.curveControl.DefaultXTitleShort = "";
            this.curveControl.DefaultYBottom = 0D;
            this.curveControl.DefaultYTitleLong = "";
            this.curveControl.DefaultYTitleShort = "";
            this.curveControl.DefaultYTop = 1D;
            this.curveControl.DrawLeftToRight = true;
            this.curveControl.DrawReversible = false;
            this.curveControl.EnableAnnotation = true;
            this.curveControl.LineThickness = 1F;
            this.curveControl.Name = "curveControl";
            this.curveControl.NumShowStackCurves = 4;
            this.curveControl.PeaksUp = true;
            this.curveControl.SelectedColor = System.Drawing.Color.Red;
            generalContinuousDataVector1.ChangeInfo = null;
            generalContinuousDataVector1.ChildChangeEvent = null;
            generalContinuousDataVector1.DisableChangeNotification = false;
            generalContinuousDataVector1.FileName = "";
            generalContinuousDataVector1.HasChanged = false;
            generalContinuousDataVector1.NumberOfAxes = 2;
            generalContinuousDataVector1.OriginalData = null;
            generalContinuousDataVector1.SendingObject = null;
            generalContinuousDataVector1.Tag = null;
            generalContinuousDataVector1.Time = new System.DateTime(1950, 1, 1, 11, 0, 0, 0);
            generalContinuousDataVector1.Title = "";
            this.curveControl.SelectedData = generalContinuousDataVector1;
            this.curveControl.SelectedDataDisplayItemIndex = 0;
            this.curveControl.ShowAnnotation = true;
            this.curveControl.ShowSaveGlyph = true;
            this.curveControl.ShowSecurityAttributes = false;
            this.curveControl.ShowStackLocks = true;
            this.curveControl.ShowTitle = true;
            this.curveControl.ShowTooltipAsExtraLine = false;
            this.curveControl.SingleSelectMode = false;
            this.curveControl.StackCurves = false;
            this.curveControl.UseBackgroundSelectedColor = false;
            this.curveControl.XAxis = this.axisControlX;
            this.curveControl.YAxis = this.axisControlY;
            // 
            // axisControlYRight
            // 
            this.axisControlYRight.AxisColor = System.Drawing.Color.Black;
            this.axisControlYRight.AxisFactory = this.axisFactory;
            this.axisControlYRight.AxisStyle = ((DisplayInterfaces.DisplayAxisStyles)(1));
            this.axisControlYRight.AxisTitleLong = "Long";
            this.axisControlYRight.AxisTitleShort = "Short";
            this.axisControlYRight.AxisType = DisplayInterfaces.DisplayAxisTypes.Right;
            this.axisControlYRight.BarWidth = 1;
            this.axisControlYRight.BottomMargin = 0;
            this.axisControlYRight.First = 0D;
            this.axisControlYRight.Last = 100D;
            this.axisControlYRight.LeftMargin = 0;
            resources.ApplyResources(this.axisControlYRight, "axisControlYRight");
            this.axisControlYRight.MajorTicHeight = 1;
            this.axisControlYRight.MaximumSizeText = "10000.00";
            this.axisControlYRight.MinorTicHeight = 1;
            this.axisControlYRight.Name = "axisControlYRight";
            this.axisControlYRight.RightMargin = 0;
            this.axisControlYRight.ShowAxisTitle = true;
            this.axisControlYRight.ShowAxisValues = true;
            this.axisControlYRight.ShowMajorTics = true;
            this.axisControlYRight.ShowMinorTics = true;
            this.axisControlYRight.StackCount = 1;
            this.axisControlYRight.StackDividerSize = 3;
            this.axisControlYRight.TextColor = System.Drawing.Color.Black;
            this.axisControlYRight.TicColor = System.Drawing.Color.Black;
            this.axisControlYRight.TicWidth = 1F;
            this.axisControlYRight.TopMargin = 0;
            // 
            // timerSlider
            // 
            this.timerSlider.Tick += new System.EventHandler(this.timerSlider_Tick);
            // 
            // buttonXViewSlide
            // 
            resources.ApplyResources(this.buttonXViewSlide, "buttonXViewSlide");
            this.buttonXViewSlide.Image = global::Display2D.Properties.Resources.ArrowRight;
            this.buttonXViewSlide.Name = "buttonXViewSlide";
            this.buttonXViewSlide.UseVisualStyleBackColor = true;
            this.buttonXViewSlide.Click += new System.EventHandler(this.buttonXViewSlide_Click);
            // 
            // Display2DFrame
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.buttonXViewSlide);
            this.Controls.Add(this.axisControlYRight);
            this.Controls.Add(this.curveControl);
            this.Controls.Add(this.axisControlX);
            this.Controls.Add(this.axisControlY);
            this.Controls.Add(this.toolBarControl);
            this.Controls.Add(this.xViewControl);
            this.Name = "Display2DFrame";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
        #endregion

        #region Control Methods

        /// <summary>
        /// Keeps the background brush and the curve area's back colour in line with this control's
        /// BackColor.
        /// </summary>
        protected override void OnBackColorChanged(EventArgs e)
        {
            // The previous brush is disposed before it is replaced, so each colour change leaves
            // one live brush.
            if (m_BkgBrush != null)
                m_BkgBrush.Dispose();
            m_BkgBrush = new SolidBrush(this.BackColor);

            base.OnBackColorChanged(e);
            // Lets this handler run even when curveControl does not exist yet, for example before
            // InitializeComponent has created it.
            if(curveControl != null)
                 curveControl.BackColor = this.BackColor;
        }

        /// <summary>
        /// The first layout happens here, once the control is about to be shown and its size is
        /// known.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            UpdateToolSizes();
        }

        /// <summary>
        /// The key overrides below only call the base class. The curve control's KeyDown event,
        /// handled by KeyDownEventsHandler, is what reaches the drawing tools.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            return base.IsInputKey(keyData);

        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
        }

        /// <summary>
        /// Paints only the frame background and border, then asks each child to repaint at once.
        /// Because of the Opaque style nothing else clears the area first.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // While the strip is sliding, the frame skips painting entirely. The moving children
            // still draw themselves.
            if (!m_AllowPaint)
                return;

            // Fills the full client area, since the Opaque style leaves the background unerased.
            e.Graphics.FillRectangle(m_BkgBrush, 0, 0, this.Width, this.Height);

            // The rectangle is inset by one pixel on the right and bottom so that a one-pixel pen
            // stays inside the client area. For a 200 by 100 control it spans 0..199 by 0..99.
            if (m_ShowFrame)
                e.Graphics.DrawRectangle(m_DrawPen, 0, 0, this.Width-1, this.Height-1);

            // Refreshing each child repaints it immediately, so the frame and every child appear
            // together after one frame paint.
            curveControl.Refresh();

            axisControlX.Refresh();
            axisControlY.Refresh();
            axisControlYRight.Refresh();

            xViewControl.Refresh();
            toolBarControl.Refresh();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged (e);
        }

        /// <summary>
        /// Any resize reruns the full layout. Draw depends on this as well, because it changes
        /// Width and Height.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateToolSizes();
        }

        /// <summary>
        /// The curve control handles the wheel, for example by zooming or panning. The display
        /// window that results is then read back and copied into the x-view so the two match.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            double left = 0, right = 0, top = 0, bottom = 0;

            base.OnMouseWheel(e);

            curveControl.ChangeMouseWheel(e);
            // Reads the limits after the wheel change, because only the curve control knows the
            // new window.
            curveControl.GetLimits(ref left, ref right, ref top, ref bottom);
            xViewControl.SetDisplayLimits(left, right, top, bottom);
        }

        /// <summary>
        /// Handles a drop onto the frame. A drop of a vector that is already plotted does not raise
        /// OnDragDropHandler. In both cases a left-button mouse-up is sent to the curve control so
        /// any tool gesture started before the drag ends.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            bool bShowIt = true;
            DisplayBaseItems.DataObjectDelivery dataObjectDelivery = null;
            DataVectorInterfaces.IDataVector dataVector = null;

            // Only a DataObjectDelivery payload is read, and only its first object is checked for
            // an IDataVector. Any other payload leaves dataVector null.
            IDataObject dataObject = drgevent.Data;
            if (dataObject != null)
                dataObjectDelivery = dataObject.GetData(typeof(DisplayBaseItems.DataObjectDelivery)) as DisplayBaseItems.DataObjectDelivery;

            if (dataObjectDelivery != null && dataObjectDelivery.DataObjects.Count > 0)
                dataVector = dataObjectDelivery.DataObjects[0] as DataVectorInterfaces.IDataVector;

            // Compares by reference against every curve's vector. If nothing was extracted,
            // dataVector is null, and a curve whose DataVector is null then counts as a match.
            foreach ( DisplayInterfaces.ICurveDisplayInterface CurveDisplayInterface in this.curveControl.AllCurves)
            {
                if (CurveDisplayInterface.DataVector == dataVector)
                    bShowIt = false;
            }

            if (bShowIt)
            {
                if (OnDragDropHandler != null)
                    OnDragDropHandler(drgevent);

                // Drag coordinates are in screen pixels. They are converted to frame client
                // coordinates first.
                Point EventPosition = new Point(drgevent.X, drgevent.Y);                
                EventPosition = this.PointToClient(EventPosition);
                // Shifts by the left axis width to move from frame coordinates toward
                // curve-control coordinates. For example, a drop at client X 150 with a 60-pixel
                // axis gives X 90.
                EventPosition.X -= axisControlY.Width; 

                // A synthetic left-button release with zero clicks and zero wheel delta. It goes
                // straight to MouseUpEventsHandler, which also clears m_MouseDown.
                MouseEventArgs MouseEvent = new MouseEventArgs(MouseButtons.Left, 0, EventPosition.X, EventPosition.Y, 0);
                MouseUpEventsHandler(null, MouseEvent);
            }
            else 
            {
                Point EventPosition = new Point(drgevent.X, drgevent.Y);                
                EventPosition = this.PointToClient(EventPosition);
                EventPosition.X -= axisControlY.Width; 

                MouseEventArgs MouseEvent = new MouseEventArgs(MouseButtons.Left, 0, EventPosition.X, EventPosition.Y, 0);
                MouseUpEventsHandler(null, MouseEvent);
            }
        }

        /// <summary>
        /// Only relays the event. The allowed drop effect is left to the host's handler; without
        /// one, the base class defaults remain.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            if (OnDragEnterHandler !=null)
                OnDragEnterHandler(drgevent);
        }

        /// <summary>
        /// While a drag moves over the frame, the drag positions are passed to the curve control as
        /// mouse moves, so a gesture begun with a press on the curve area can go on following the
        /// pointer.
        /// </summary>
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            Point EventPosition = new Point(drgevent.X, drgevent.Y);
            EventPosition = this.PointToClient(EventPosition);

            // Only a press that started on the curve control sets m_MouseDown. Drags that start
            // elsewhere are not sent on.
            if (m_MouseDown)
            {
                EventPosition.X -= axisControlY.Width;

                MouseEventArgs MouseEvent = new MouseEventArgs(MouseButtons.Left, 0, EventPosition.X, EventPosition.Y, 0);

                bool Selected = false;
    
                // Same screen-to-curve shift as in OnDragDrop, so the tools see positions relative
                // to the curve area.
                curveControl.MouseMoveEvent(MouseEvent, this.curveControl, ref Selected);
            }
        }
        #endregion

        #region public event accessors
        /// <summary>
        /// Left Y axis properties. Most forward to axisControlY and call UpdateParameters, which
        /// repaints only in design mode. Properties that can change the axis's minimum size also
        /// rerun UpdateToolSizes.
        /// </summary>
        [System.ComponentModel.Category("Y Axis")]
        public virtual IAxisFactory YAxisFactory
        {
            get { return axisControlY.AxisFactory; }
            set { axisControlY.AxisFactory = value; }
        }

        /// <summary>
        /// If true, the axis Title is shown.
        /// </summary>
        [System.ComponentModel.Category("Y Axis")]
        public bool YShowAxisTitle
        {
            get { return axisControlY.ShowAxisTitle; }
            set 
            { 
                axisControlY.ShowAxisTitle = value;
                UpdateParameters();
            }
        }

        /// <summary>
        /// If true, the values for the axis are shown.
        /// </summary>
        [System.ComponentModel.Category("Y Axis")]
        public bool YShowAxisValues
        {
            get { return axisControlY.ShowAxisValues; }
            set 
            {
                axisControlY.ShowAxisValues = value;
                UpdateParameters();
            }
        }

        /// <summary>
        /// If true, the major tics are shown.
        /// </summary>
        [System.ComponentModel.Category("Y Axis")]
        public bool YShowMajorTics
        {
            get { return axisControlY.ShowMajorTics; }
            set 
            {
                axisControlY.ShowMajorTics =value;
                UpdateParameters();
            }
        }
        /// <summary>
        /// If true, the minor tics are shown.
        /// </summary>
        [System.ComponentModel.Category("Y Axis")]
        public bool YShowMinorTics
        {
            get { return axisControlY.ShowMinorTics; }
            set 
            { 
                axisControlY.ShowMinorTics = value;
                UpdateParameters();
            }
        }

        [System.ComponentModel.Category("Y Axis")]
        public int YMinorTicHeight
        {
            get { return axisControlY.MinorTicHeight; }
            set 
            {
                axisControlY.MinorTicHeight = value;
                UpdateParameters();
            }
        }

        [System.ComponentModel.Category("Y Axis")]
        public int YMajorTicHeight
        {
            get { return axisControlY.MajorTicHeight; }
            set 
            {
                axisControlY.MajorTicHeight = value;
                UpdateParameters();
            }
        }

        [System.ComponentModel.Category("Y Axis")]
        public float YTicWidth
        {
            get { return axisControlY.TicWidth; }
            set 
            {
                axisControlY.TicWidth = value;
                UpdateParameters();
            }
        }

        /// <summary>
        /// Default value to use for the top (Y) value of the displayed curve when the parent fits the display to all curves.
        /// </summary>
        [System.ComponentModel.Category("Y Axis")]
        public double DefaultYTop
        {
            // The default limits and titles are kept by the curve control, which uses them for
            // fitting. The frame only forwards them and redraws nothing.
            get { return curveControl.DefaultYTop; }
            set { curveControl.DefaultYTop = value;}
        }

        /// <summary>
        /// Default value to use for the bottom (Y) value of the displayed curve when the parent fits the display to all curves.
        /// </summary>
        [System.ComponentModel.Category("Y Axis")]
        public double DefaultYBottom
        {
            get { return curveControl.DefaultYBottom; }
            set { curveControl.DefaultYBottom = value;}
        }
        [System.ComponentModel.Localizable(true)]
        [System.ComponentModel.Category("Y Axis")]
        public string DefaultYTitleShort
        {
            get { return curveControl.DefaultYTitleShort; }
            set { curveControl.DefaultYTitleShort = value; }
        }
        [System.ComponentModel.Localizable(true)]
        [System.ComponentModel.Category("Y Axis")]
        public string DefaultYTitleLong
        {
            get { return curveControl.DefaultYTitleLong; }
            set { curveControl.DefaultYTitleLong = value; }
        }

        [System.ComponentModel.Category("Y Axis")]
        public int YBarWidth
        {
            get { return axisControlY.BarWidth; }
            set 
            { 
                axisControlY.BarWidth = value;
                UpdateParameters();
            }
        }
        [System.ComponentModel.Category("Y Axis")]
        public Color YTextColor
        {
            get { return axisControlY.TextColor; }
            set 
            {
                axisControlY.TextColor = value;
                UpdateParameters();
            }
        }

        [System.ComponentModel.Category("Y Axis")]
        public Color YAxisColor
        {
            get { return axisControlY.AxisColor; }
            set 
            {
                axisControlY.AxisColor = value;
                UpdateParameters();
            }
        }
        [System.ComponentModel.Category("Y Axis")]
        public Color YAxisTicColor
        {
            get { return axisControlY.TicColor; }
            set 
            { 
                axisControlY.TicColor = value;
                UpdateParameters();
            }
        }

        [System.ComponentModel.Category("Y Axis")]
        public Color YAxisBackground
        {
            get { return axisControlY.BackColor; }
            set 
            { 
                axisControlY.BackColor = value;
                UpdateParameters();
            }
        }

        [System.ComponentModel.Category("Y Axis")]
        public Font YAxisFont
        {
            get { return axisControlY.Font; }
            set 
            { 
                axisControlY.Font =value;
                UpdateParameters();
            }
        }

        [System.ComponentModel.Localizable(true)]
        [System.ComponentModel.Category("Y Axis")]
        public string YAxisMaximumSizeText
        {
            get { return axisControlY.MaximumSizeText; }
            // The maximum-size text can change the axis's minimum width, so the layout is redone
            // before the design-time repaint.
            set 
            { 
                axisControlY.MaximumSizeText = value; 
                UpdateToolSizes();
                UpdateParameters();
            }
        }
       
        [System.ComponentModel.Category("Y Axis")]
        public DisplayAxisStyles YAxisStyle
        {
            get { return axisControlY.AxisStyle; }
            // A change of axis style can change how much room the axis needs, so the layout is
            // redone here as well.
            set 
            { 
                axisControlY.AxisStyle = value;
                UpdateToolSizes();
                UpdateParameters();
            }
        }

        #region Right Y Axis
        /// <summary>
        /// Right Y axis properties. They follow the same pattern as the left axis and forward to
        /// axisControlYRight. Only the style setter reruns the layout.
        /// </summary>
        [System.ComponentModel.Category("Y Axis Right")]
        public virtual IAxisFactory YAxisFactoryRight
        {
            get { return axisControlYRight.AxisFactory; }
            set { axisControlYRight.AxisFactory = value; }
        }

        /// <summary>
        /// If true, the axis Title is shown.
        /// </summary>
        [System.ComponentModel.Category("Y Axis Right")]
        public bool YShowAxisTitleRight
        {
            get { return axisControlYRight.ShowAxisTitle; }
            set 
            { 
                axisControlYRight.ShowAxisTitle = value;
                UpdateParameters();
            }
        }

        /// <summary>
        /// If true, the values for the axis are shown.
        /// </summary>
        [System.ComponentModel.Category("Y Axis Right")]
        public bool YShowAxisValuesRight
        {
            get { return axisControlYRight.ShowAxisValues; }
            set 
            {
                axisControlYRight.ShowAxisValues = value;
                UpdateParameters();
            }
        }

        /// <summary>
        /// If true, the major tics are shown.
        /// </summary>
        [System.ComponentModel.Category("Y Axis Right")]
        public bool YShowMajorTicsRight
        {
            get { return axisControlYRight.ShowMajorTics; }
            set 
            {
                axisControlYRight.ShowMajorTics =value;
                UpdateParameters();
            }
        }
        /// <summary>
        /// If true, the minor tics are shown.
        /// </summary>
        [System.ComponentModel.Category("Y Axis Right")]
        public bool YShowMinorTicsRight
        {
            get { return axisControlYRight.ShowMinorTics; }
            set 
            { 
                axisControlYRight.ShowMinorTics = value;
                UpdateParameters();
            }
        }

        [System.ComponentModel.Category("Y Axis Right")]
        public int YMinorTicHeightRight
        {
            get { return axisControlYRight.MinorTicHeight; }
            set 
            {
                axisControlYRight.MinorTicHeight = value;
                UpdateParameters();
            }
        }

        [System.ComponentModel.Category("Y Axis Right")]
        public int YMajorTicHeightRight
        {
            get { return axisControlYRight.MajorTicHeight; }
            set 
            { 
                axisControlYRight.MajorTicHeight = value;
                UpdateParameters();
            }
        }

        [System.ComponentModel.Category("Y Axis Right")]
        public float YTicWidthRight
        {
            get { return axisControlYRight.TicWidth; }
            set 
            { 
                axisControlYRight.TicWidth = value;
                UpdateParameters();
            }
        }
        

        [System.ComponentModel.Category("Y Axis Right")]
        public int YBarWidthRight
        {
            get { return axisControlYRight.BarWidth; }
            set 
            {
                axisControlYRight.BarWidth = value;
                UpdateParameters();
            }
        }
        
        [System.ComponentModel.Category("Y Axis Right")]
        public Color YTextColorRight
        {
            get { return axisControlYRight.TextColor; }
            set 
            {
                axisControlYRight.TextColor = value;
                UpdateParameters();
            }
        }

        [System.ComponentModel.Category("Y Axis Right")]
        public Color YAxisColorRight
        {
            get { return axisControlYRight.AxisColor; }
            set 
            { 
                axisControlYRight.AxisColor = value;
                UpdateParameters();
            }
        }
        [System.ComponentModel.Category("Y Axis Right")]
        public Color YAxisTicColorRight
        {
            get { return axisControlYRight.TicColor; }
            set 
            {
                axisControlYRight.TicColor = value;
                UpdateParameters();
            }
        }

        [System.ComponentModel.Category("Y Axis Right")]
        public Color YAxisBackgroundRight
        {
            get { return axisControlYRight.BackColor; }
            set 
            {
                axisControlYRight.BackColor = value;
                UpdateParameters();
            }
        }

        [System.ComponentModel.Category("Y Axis Right")]
        public Font YAxisFontRight
        {
            get { return axisControlYRight.Font; }
            set 
            {
                axisControlYRight.Font =value;
                UpdateParameters();
            }
        }


        /// <summary>
        /// Only the style change reruns layout for the right axis. The other right-axis changes
        /// keep the current width until the next layout pass.
        /// </summary>
        [System.ComponentModel.Category("Y Axis Right")]
        public DisplayAxisStyles YAxisStyleRight
        {
            get { return axisControlYRight.AxisStyle; }
            set 
            {
                axisControlYRight.AxisStyle = value;
                UpdateToolSizes();
                UpdateParameters();
            }
        }

        #endregion

        #region X axis Properties
        /// <summary>
        /// X axis properties. They forward to axisControlX. The font and style setters rerun the
        /// layout because they can change the axis's minimum height.
        /// </summary>
        [System.ComponentModel.Category("X Axis")]
        public virtual IAxisFactory XAxisFactory
        {
            get { return axisControlX.AxisFactory; }
            set { axisControlX.AxisFactory = value; }
        }
        /// <summary>
        /// Default value to use for the left (X) value of the displayed curve when the parent fits the display to all curves.
        /// </summary>
        [System.ComponentModel.Category("X Axis")]
        public double DefaultXLeft
        {
            // The default X range is held by the curve control and used when it fits the display.
            // Setting it does not change the current view.
            get { return curveControl.DefaultXLeft; }
            set { curveControl.DefaultXLeft = value; }
        }
        /// <summary>
        /// Default value to use for the right (X) value of the displayed curve when the parent fits the display to all curves.
        /// </summary>
        [System.ComponentModel.Category("X Axis")]
        public double DefaultXRight
        {
            get { return curveControl.DefaultXRight; }
            set { curveControl.DefaultXRight = value; }
        }
        [System.ComponentModel.Localizable(true)]
        [System.ComponentModel.Category("X Axis")]
        public string DefaultXTitleShort
        {
            get { return curveControl.DefaultXTitleShort; }
            set { curveControl.DefaultXTitleShort = value; }
        }
        [System.ComponentModel.Localizable(true)]
        [System.ComponentModel.Category("X Axis")]
        public string DefaultXTitleLong
        {
            get { return curveControl.DefaultXTitleLong; }
            set { curveControl.DefaultXTitleLong = value; }
        }

        [System.ComponentModel.Category("X Axis")]
        public bool XShowAxisTitle
        {
            get { return axisControlX.ShowAxisTitle; }
            set 
            { 
                axisControlX.ShowAxisTitle = value;
                UpdateParameters();
            }
        }
        [System.ComponentModel.Category("X Axis")]
        public bool XShowAxisValues
        {
            get { return axisControlX.ShowAxisValues; }
            set 
            {
                axisControlX.ShowAxisValues = value;
                UpdateParameters();
            }
        }
        [System.ComponentModel.Category("X Axis")]
        public bool XShowMajorTics
        {
            get { return axisControlX.ShowMajorTics; }
            set 
            { 
                axisControlX.ShowMajorTics =value;
                UpdateParameters();
            }
        }
        [System.ComponentModel.Category("X Axis")]
        public bool XShowMinorTics
        {
            get { return axisControlX.ShowMinorTics; }
            set 
            { 
                axisControlX.ShowMinorTics = value;
                UpdateParameters();
            }
        }

        [System.ComponentModel.Category("X Axis")]
        public int XMinorTicHeight
        {
            get { return axisControlX.MinorTicHeight; }
            set 
            { 
                axisControlX.MinorTicHeight = value;
                UpdateParameters();
            }
        }

        [System.ComponentModel.Category("X Axis")]
        public int XMajorTicHeight
        {
            get { return axisControlX.MajorTicHeight; }
            set 
            { 
                axisControlX.MajorTicHeight = value;
                UpdateParameters();
            }
        }

        [System.ComponentModel.Category("X Axis")]
        public float XTicWidth
        {
            get { return axisControlX.TicWidth; }
            set 
            {
                axisControlX.TicWidth = value;
                UpdateParameters();
            }
        }

        [System.ComponentModel.Category("X Axis")]
        public int XBarWidth
        {
            get { return axisControlX.BarWidth; }
            set 
            { 
                axisControlX.BarWidth = value;
                UpdateParameters();
            }
        }
        [System.ComponentModel.Category("X Axis")]
        public Color XTextColor
        {
            get { return axisControlX.TextColor; }
            set 
            { 
                axisControlX.TextColor = value;
                UpdateParameters();
            }
        }

        [System.ComponentModel.Category("X Axis")]
        public Color XAxisColor
        {
            get { return axisControlX.AxisColor; }
            set 
            {
                axisControlX.AxisColor = value;
                UpdateParameters();
            }
        }
        [System.ComponentModel.Category("X Axis")]
        public Color XAxisTicColor
        {
            get { return axisControlX.TicColor; }
            set 
            {
                axisControlX.TicColor = value;
                UpdateParameters();
            }
        }

        [System.ComponentModel.Category("X Axis")]
        public Color XAxisBackground
        {
            get { return axisControlX.BackColor; }
            set 
            { 
                axisControlX.BackColor = value;
                UpdateParameters();
            }
        }

        /// <summary>
        /// The X axis height comes from its minimum size, which depends on the font, so a font
        /// change reruns the layout.
        /// </summary>
        [System.ComponentModel.Category("X Axis")]
        public Font XAxisFont
        {
            get { return axisControlX.Font; }
            set 
            { 
                axisControlX.Font =value;
                UpdateToolSizes();
                UpdateParameters();
            }
        }

        [System.ComponentModel.Category("X Axis")]
        public DisplayAxisStyles XAxisStyle
        {
            get { return axisControlX.AxisStyle; }
            set 
            { 
                axisControlX.AxisStyle = value;
                UpdateToolSizes();
                UpdateParameters();
            }
        }

        #endregion

        /// <summary>
        /// Hides or shows the tool bar and reruns the layout. UpdateToolSizes then treats the tool
        /// bar's width and height as zero.
        /// </summary>
        [System.ComponentModel.Category("Display Frame")]
        public bool ShowToolBarControl
        {
            get { return m_ShowToolBarControl; }
            set
            {
                m_ShowToolBarControl = value;
                toolBarControl.Visible = value;

                UpdateToolSizes();
            }
        }

        /// <summary>
        /// The same curve factory is given to the curve area and to the x-view, so both draw curves
        /// with the same kind of objects.
        /// </summary>
        [System.ComponentModel.Category("Curve attributes")]
        public virtual ICurveFactory CurveFactory
        {
            get { return curveControl.CurveFactory; }
            set 
            { 
                curveControl.CurveFactory = value;
                xViewControl.CurveFactory = value;

            }
        }
       
        /// <summary>
        /// Only stored. The slide handlers read it to decide whether the plot resizes smoothly
        /// during a slide.
        /// </summary>
        [System.ComponentModel.Category("Display Frame")]
        public bool SlideDisplay
        {
            get { return m_SlideDisplay; }
            set { m_SlideDisplay = value; }
        }

        /// <summary>
        /// Stores the text and sets it on the tooltip at once. timerSlider_Tick sets it again after
        /// each slide.
        /// </summary>
        [System.ComponentModel.Localizable(true)]
        [System.ComponentModel.Category("Display ToolTips")]
        public string XViewSliderToolTip
        {
            get {return m_XViewSliderToolTip;}
            set 
            {   m_XViewSliderToolTip = value;
                m_toolTipViewFinder.SetToolTip(this.buttonXViewSlide, m_XViewSliderToolTip);
            }
        }

        [System.ComponentModel.Category("Display ToolTips")]
        public int XViewNumXDigits
        {
            get { return xViewControl.NumXDigits; }
            set { xViewControl.NumXDigits = value; }
        }

        [System.ComponentModel.Localizable(true)]
        [System.ComponentModel.Category("Display ToolTips")]
        public string XViewXZoomToolTip
        {
            get {return xViewControl.XZoomToolTipText;}
            set {xViewControl.XZoomToolTipText =value;}
        }
        [System.ComponentModel.Category("Display ToolTips")]
        [System.ComponentModel.Localizable(true)]
        public string XViewYZoomToolTip
        {
            get {return xViewControl.YZoomToolTipText;}
            set {xViewControl.YZoomToolTipText =value;}
        }
        [System.ComponentModel.Category("Display ToolTips")]
        [System.ComponentModel.Localizable(true)]
        public string XViewPanToolTip
        {
            get {return xViewControl.PanToolTipText;}
            set {xViewControl.PanToolTipText =value;}
        }
        [System.ComponentModel.Category("Display ToolTips")]
        [System.ComponentModel.Localizable(true)]
        public string XViewDialToolTipText
        {
            get {return xViewControl.DialToolTipText;}
            set {xViewControl.DialToolTipText =value;}
        }

        /// <summary>
        /// Setting this directly moves the strip without animation. UpdateToolSizes places it in
        /// the shown or hidden position and sizes the curve area to match.
        /// </summary>
        [System.ComponentModel.Category("Display Frame")]
        public bool XViewHidden
        {
            get {return m_XViewHidden;}
            set 
            {
                m_XViewHidden = value;
                UpdateToolSizes();
                UpdateParameters();
            }
        }
        /// <summary>
        /// Setting it back to false repaints at once, so changes made while updates were held back
        /// become visible.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool DisableUpdate
        {
            get {return m_DisableUpdate;}
            set 
            { 
                m_DisableUpdate = value;
                if(!m_DisableUpdate)
                    this.Refresh();
            
            }
        }
        /// <summary>
        /// The scroll-bar space changes the X axis right margin by the curve indent, so layout and
        /// repaint both follow.
        /// </summary>
        [System.ComponentModel.Category("Display Frame")]
        public bool AllowScrollBarSpace
        {
            get { return curveControl.AllowScrollBarSpace; }
            set 
            { 
                curveControl.AllowScrollBarSpace = value;
                UpdateToolSizes();
                this.Refresh();
            }
        }
        /// <summary>
        /// The old pen is disposed before the new width takes effect. The gap around every child
        /// also depends on this value, so the layout is redone.
        /// </summary>
        [System.ComponentModel.Category("Display Frame")]
        public int FrameThickness
        {
            get { return m_FrameThickness; }
            set 
            { 
                m_FrameThickness = value;
                m_DrawPen.Dispose();
                m_DrawPen = new Pen(Color.Black, m_FrameThickness * m_Factor);
                UpdateToolSizes();
            }
        }
        /// <summary>
        /// The frame visibility decides whether the frame and border gap is counted, so toggling it
        /// moves every child.
        /// </summary>
        [System.ComponentModel.Category("Display Frame")]
        public bool ShowFrame
        {
            get { return m_ShowFrame; }
            set 
            { 
                m_ShowFrame = value;
                UpdateToolSizes();
            }
        }

        /// <summary>
        /// Same pattern as ShowToolBarControl, for the x-view part of the bottom strip.
        /// </summary>
        [System.ComponentModel.Category("Display Frame")]
        public bool ShowXViewControl
        {
            get { return m_ShowXViewControl; }
            set
            {
                m_ShowXViewControl = value;
                xViewControl.Visible = value;

                UpdateToolSizes();
            }
        }

         /// <summary>
         /// Reads and writes the font of the curve control's m_TitleControl. It returns null when
         /// there is no such control, and then the setter does nothing.
         /// </summary>
         [System.ComponentModel.Category("Display Frame")]
        public Font TitleFont
        {
            get 
            { 
                if(curveControl.m_TitleControl != null)
                    return curveControl.m_TitleControl.Font; 
                
                return null;
            }
            set 
            {
                if(curveControl.m_TitleControl != null)
                {
                    curveControl.m_TitleControl.Font = value;
                    curveControl.Refresh();
                }
            }
        }

         [System.ComponentModel.Category("Display Frame")]
         public bool ShowSaveGlyph
         {
             get { return curveControl.ShowSaveGlyph; }
             set { curveControl.ShowSaveGlyph = value; }
         }
        [System.ComponentModel.Category("Display Frame")]
        public bool ShowTitle
        {
            get { return curveControl.ShowTitle; }
            set 
            { 
                curveControl.ShowTitle = value;
                curveControl.Refresh();
            }
        }

        [System.ComponentModel.Category("Display Frame")]
        [System.ComponentModel.Localizable(true)]
        public string ButtonToolTipOpen
        {
            get { return curveControl.ButtonToolTipOpen; }
            set 
            { 
                curveControl.ButtonToolTipOpen = value;
                curveControl.Refresh();
            }
        }

        [System.ComponentModel.Category("Display Frame")]
        [System.ComponentModel.Localizable(true)]
        public string ButtonToolTipClose
        {
            get { return curveControl.ButtonToolTipClose; }
            set 
            { 
                curveControl.ButtonToolTipClose = value;
                curveControl.Refresh();
            }
        }

        [System.ComponentModel.Category("Display Frame")]
        public bool ShowTooltipAsExtraLine
        {
            get { return curveControl.ShowTooltipAsExtraLine; }
            set 
            { 
                curveControl.ShowTooltipAsExtraLine = value;
                curveControl.Refresh();
            }
        }

        /// <summary>
        /// The axis visibility flags hide the control and rerun the layout. UpdateToolSizes sets a
        /// hidden axis's space to zero so the curve area takes it.
        /// </summary>
        [System.ComponentModel.Category("Display Frame")]
        public bool XShowAxis
        {
            get {return m_XShowAxis;}
            set
            {
                m_XShowAxis = value;
                axisControlX.Visible = value;
                UpdateToolSizes();
            }
        }

        [System.ComponentModel.Category("Display Frame")]
        public bool YShowAxis
        {
            get {return m_YShowAxis;}
            set
            {
                m_YShowAxis = value;
                axisControlY.Visible = value;
                UpdateToolSizes();
            }
        }

        [System.ComponentModel.Category("Display Frame")]
        public bool YShowAxisRight
        {
            get {return m_YShowAxisRight;}
            set
            {
                m_YShowAxisRight = value;
                axisControlYRight.Visible = value;
                UpdateToolSizes();
            }
        }

        /// <summary>
        /// Kept here as well as on the curve control, so the getter answers from the frame's own
        /// field.
        /// </summary>
        [System.ComponentModel.Category("Display Frame")]
        public bool ShowSecurityAttributes
        {
            get { return m_ShowSecurityAttributes; }
            set 
            {
                m_ShowSecurityAttributes = value;
                curveControl.ShowSecurityAttributes = m_ShowSecurityAttributes; 
            }
        }

        [System.ComponentModel.Category("Display Frame")]
        public bool ShowAnnotation
        {
            get { return curveControl.ShowAnnotation; }
            set 
            {
                curveControl.ShowAnnotation = value;
                curveControl.Refresh(); 
            }
        }

        [System.ComponentModel.Category("Display Frame")]
        public bool ShowSelectedAnnotationOnly
        {
            get { return curveControl.ShowSelectedAnnotationOnly; }
            set
            {
                curveControl.ShowSelectedAnnotationOnly = value;
                curveControl.Refresh();
            }
        }

        [System.ComponentModel.Category("Display Frame")]
        public bool EnableAnnotation
        {
            get { return curveControl.EnableAnnotation; }
            set 
            { 
                curveControl.EnableAnnotation = value;
                curveControl.Refresh();
            }
        }

        /// <summary>
        /// Stacking changes how curves are drawn, so the whole frame is refreshed rather than only
        /// the curve area.
        /// </summary>
        [System.ComponentModel.Category("Display Frame")]
        public bool StackCurves
        {
            get { return curveControl.StackCurves; }
            set 
            { 
                curveControl.StackCurves = value;
                this.Refresh(); 
            }
        }

        [System.ComponentModel.Category("Display Frame")]
        public int NumShowStackCurves
        {
            get { return curveControl.NumShowStackCurves; }
            set 
            { 
                curveControl.NumShowStackCurves = value;
                this.Refresh();
            }
        }
        [System.ComponentModel.Category("Display Frame")]
        public bool ShowArrowOnXView
        {
            get { return xViewControl.ShowArrows; }
            set 
            { 
                xViewControl.ShowArrows = value; 
                this.Refresh();
            }
        }

        /// <summary>
        /// Setting a mode other than Manual applies that mode's scaling at once through the
        /// matching method, which also records the mode. Setting the same mode again scales again.
        /// </summary>
        [System.ComponentModel.Category("Display Frame")]
        public NorleriaDefines.DisplayScaleModes DisplayScaleMode
        {
            get { return m_DisplayScaleMode; }
            set
            {
                m_DisplayScaleMode = value;

                switch (m_DisplayScaleMode)
                {
                    // Manual only records the mode and leaves the current limits as they are.
                    case DisplayScaleModes.Manual:
                        break;
                    case DisplayScaleModes.FitAll:
                        FullScaleCurves();
                        break;
                    case DisplayScaleModes.CommonScale:
                        CommonScaleCurves();
                        break;
                    case DisplayScaleModes.FitDisplay:
                        FullDisplayCurves();
                        break;
                    case DisplayScaleModes.CommonDisplay:
                        CommonDisplayCurves();
                        break;
                    case DisplayScaleModes.OffsetScale:
                        OffsetScaleCurves();
                        break;
                }
            }
        }

        /// <summary>
        /// Exposes the curve control's per-axis range dictionary, the same set handed to the x-view
        /// in the constructor.
        /// </summary>
        [Browsable(false)]
        public Dictionary<AxisTypes, IScaleRange> ScaleRanges
        {
            get
            {
                return this.curveControl.ScaleRanges;
            }
        }

        #endregion

        #region ToolBar Controls

        /// <summary>
        /// Assigning null restores the built-in toolFactory, so AddToolControl always has a factory
        /// after going through this setter.
        /// </summary>
        [System.ComponentModel.Category("Toolbar")]
        public IToolFactory ToolBarFactory
        {
            get {return m_ToolBarFactory;}
            set 
            { 
                if(value == null)
                    m_ToolBarFactory = toolFactory;
                else
                    m_ToolBarFactory = value;
                
                UpdateToolSizes();
            }
        }

        [System.ComponentModel.Category("Toolbar")]
        public System.Windows.Forms.ImageList ToolBarImageList
        {
            get { return toolBarControl.ToolBarImageList; }
            set { toolBarControl.ToolBarImageList = value; }
        }

        /// <summary>
        /// Clears both sides of the tool set: the buttons on the tool bar and the tool objects on
        /// the curve control. It then redoes the layout because the tool bar's size changes.
        /// </summary>
        public void ClearToolBar()
        {
            toolBarControl.ClearToolBar();

            this.curveControl.ClearDisplayTools();

            UpdateToolSizes();
        }

        /// <summary>
        /// Adds only a tool-bar button, not the tool object. The tool bar's minimum size can grow,
        /// so the layout is redone. It returns what the tool bar reports.
        /// </summary>
        public bool AddToolBarItem(DisplayToolTypes ToolType, int ImageIndex, string ToolTip)
        {
            bool retValue = false;

            retValue = toolBarControl.AddToolToToolBar(ToolType, ImageIndex, ToolTip);

            UpdateToolSizes();

            return retValue;
        }

        public bool AddToolBarItem(DisplayToolTypes ToolType, int ImageIndex)
        {
            bool retValue = false;

            retValue = toolBarControl.AddToolToToolBar(ToolType, ImageIndex);

            UpdateToolSizes();

            return retValue;
        }

        /// <summary>
        /// Returns true when a tool of this type was removed from the curve control.
        /// </summary>
        public bool RemoveToolControl(DisplayToolTypes ToolType)
        {
            // Removes the first tool object of the given type from the curve control, then removes
            // that type's button. It returns true only if a tool object was found and its removal
            // succeeded; the button removal is tried either way.
            bool retValue = false;

            IDrawingToolInterface drawingTool = null;

            foreach (IDrawingToolInterface iDrawingTool in this.curveControl.DisplayTools)
            {
                if (iDrawingTool.ToolType == ToolType)
                {
                    drawingTool = iDrawingTool;
                    break;
                }
            }

            if (drawingTool != null)
                retValue = this.curveControl.DisplayTools.Remove(drawingTool);
            
            this.toolBarControl.RemoveToolFromToolbar(ToolType);

            UpdateToolSizes();

            return retValue;
        }

        /// <summary>
        /// Creates a tool of the given type from the current factory and hands it to the curve
        /// control. It does not add a tool-bar button or make the tool active. It returns null when
        /// there is no factory or the factory returns nothing.
        /// </summary>
        public IDrawingToolInterface AddToolControl(DisplayToolTypes ToolType)
        {
            IDrawingToolInterface drawingToolInterface = null;

            if (m_ToolBarFactory == null)
                return null;

            drawingToolInterface = m_ToolBarFactory.GetToolObject(ToolType);

            if (drawingToolInterface != null)
                this.curveControl.AddDisplayTool(drawingToolInterface);
            
            return drawingToolInterface;
        }

        [System.ComponentModel.Browsable(false)]
        public DisplayToolTypes ActiveToolType
        {
            get
            {
                // When no tool is active, ShowTools is reported. Otherwise the first active tool
                // in DisplayTools wins.
                DisplayToolTypes activeTool = DisplayToolTypes.ShowTools;

                foreach (IDrawingToolInterface iDrawingTool in this.curveControl.DisplayTools)
                {
                    if (iDrawingTool.ControlActive)
                    {
                        activeTool = iDrawingTool.ToolType;
                        break;
                    }
                }
                return activeTool;
            }
            // Makes the matching tool the only active one and shows it as active on the tool bar.
            // An unknown type leaves every tool and the tool bar unchanged.
            set
            {
                bool Found = false;

                foreach (IDrawingToolInterface iDrawingTool in this.curveControl.DisplayTools)
                {
                    if (iDrawingTool.ToolType == value)
                    {
                        Found = true;
                        break;
                    }
                }

                // The first pass only checks that the type exists, so tools are never all switched
                // off for a type that is not present.
                if (Found)
                {
                    foreach (IDrawingToolInterface iDrawingTool in this.curveControl.DisplayTools)
                    {
                        if (iDrawingTool.ToolType == value)
                        {
                            // Each tool of the chosen type is bound to the curve control as its
                            // host before being activated. All other tools are switched off, so at
                            // most one type is active.
                            iDrawingTool.HostControl = this.curveControl;
                            iDrawingTool.ControlActive = true;
                        }
                        else
                            iDrawingTool.ControlActive = false;
                    }
                    // Keeps the tool-bar highlight in line when the tool is changed in code rather
                    // than by a click.
                    toolBarControl.ActiveTool = value;
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// Returns the first tool whose ControlActive is set, or null when none is active.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public IDrawingToolInterface ActiveToolObject
        {
            get
            {
                IDrawingToolInterface drawingToolInterface = null;

                foreach (IDrawingToolInterface iDrawingTool in this.curveControl.DisplayTools)
                {
                    if (iDrawingTool.ControlActive)
                    {
                        drawingToolInterface = iDrawingTool;
                        break;
                    }
                }

                return drawingToolInterface;
            }
        }
        #endregion

        /// <example>
        /// <code>
        /// // Change settings for an annotation item
        /// iDrawingControlTools.ActiveToolType = (int)DisplayToolTypes.DrawAnnotation;
        /// DrawAnnotationPolyLine DrawAnnotationPolyLineObject = iDrawingControlTools.ActiveToolObject as DrawAnnotationPolyLine;
        /// if(DrawAnnotationPolyLineObject != null)
        /// {   
        ///     DrawAnnotationPolyLineObject.AttachToParentOrigin = true;
        ///     DataVectorInterfaces.IAnnotationAttribute anAnnotation = DrawAnnotationPolyLineObject.GetNewElement();
        ///     
        ///     anAnnotation.AnnotationType  = (int)DataVectorInterfaces.AnnotationTypes.Rectangle;
        ///     anAnnotation.UpperLeftX = 0.01; 
        ///     anAnnotation.UpperLeftY = 0.3; 
        ///     anAnnotation.Width  = 0.02; 
        ///     anAnnotation.Height = 0.02; 
        ///     anAnnotation.Rotation = 0.0; 
        ///     anAnnotation.LineColor = Color.DarkRed; 
        ///     anAnnotation.LineThickness = 8; 
        ///     anAnnotation.Position = 0.9F; 
        ///     anAnnotation.Visible = true; 
        ///     anAnnotation.FileMemberName = ""; 
        ///     anAnnotation.Tag = null;
        ///     
        ///     LinkList<DataVectorInterfaces.IAnnotationAttribute> anAnnotationList = new LinkList<DataVectorInterfaces.IAnnotationAttribute>();
        ///     anAnnotationList.Add(anAnnotation);
        ///     
        ///     DrawAnnotationPolyLineObject.PolyLineText = anAnnotationList;
        /// }
        /// </code>
        /// </example>
        /// <param name="AnnotationType"></param>
        /// <param name="ShowAnnotation"></param>
        public void ShowOrHideAnnotation(AnnotationTypes AnnotationType, bool ShowAnnotation)
        {
            // Both overloads change annotation visibility on the curve control and then repaint
            // the frame, whatever m_DisableUpdate is set to.
            this.curveControl.ShowOrHideAnnotation(AnnotationType, ShowAnnotation);
            this.Refresh();
        }

        /// <example>
        /// <code>
        /// // Changing the annotation by by specifying annotation and class
        /// this.display2DFrame1.ShowOrHideAnnotation(DataVectorInterfaces.AnnotationTypes.Segments, (int)SegmentClass.A, true);
        /// </code>
        /// </example>
        /// <param name="AnnotationType"></param>
        /// <param name="StyleClass"></param>
        /// <param name="ShowAnnotation"></param>
        public void ShowOrHideAnnotation(AnnotationTypes AnnotationType, int StyleClass, bool ShowAnnotation)
        {
            this.curveControl.ShowOrHideAnnotation(AnnotationType, StyleClass,ShowAnnotation);
            this.Refresh();
        }

        public void EnableOrDisableAnnotation(AnnotationTypes AnnotationType, bool EnableAnnotation)
        {
            // Enable and disable work like show and hide: they are passed to the curve control and
            // followed by an unconditional repaint.
            this.curveControl.EnableOrDisableAnnotation(AnnotationType, EnableAnnotation);
            this.Refresh();
        }

        /// <example>
        /// <code>
        /// // Changing the annotation by by specifying annotation and class
        /// this.display2DFrame1.EnableOrDisableAnnotation(DataVectorInterfaces.AnnotationTypes.Segments, (int)SegmentClass.A, true);
        /// </code>
        /// </example>
        /// <param name="AnnotationType"></param>
        /// <param name="StyleClass"></param>
        /// <param name="EnableAnnotation"></param>
        public void EnableOrDisableAnnotation(AnnotationTypes AnnotationType, int StyleClass, bool EnableAnnotation)
        {
            this.curveControl.EnableOrDisableAnnotation(AnnotationType, StyleClass, EnableAnnotation);
            this.Refresh();
        }
        /// <summary> Adds a new DataVector as a curve to the Display Frame. </summary>
        /// <param name="DataVector"></param>
        /// <returns></returns>
        public bool AddDataVector(IDataVector DataVector)
        {

            // Uses the line style and -1 as the insert index, and passes both to the curve control
            // unchanged.
            return AddDataVector(DataVector, DisplayCurveStyles.Line, -1);
        }
        public bool AddDataVector(IDataVector DataVector, DisplayCurveStyles CurveStyle)
        {
            return AddDataVector(DataVector, CurveStyle, -1);
        }
        /// <summary>
        /// Adds the curve and shows the same vector in the x-view. It repaints unless updates are
        /// held back. It always returns true, whatever happened inside the curve control.
        /// </summary>
        public bool AddDataVector(IDataVector DataVector, DisplayCurveStyles CurveStyle, int InsertAtIndex)
        {
            bool retValue = true;

             this.curveControl.AddData(DataVector, CurveStyle, InsertAtIndex);
             this.xViewControl.SetData(DataVector);

            if (OnAddDataVectorHandler != null)
                OnAddDataVectorHandler(DataVector);

            if (!this.m_DisableUpdate)
                this.Refresh();

            return retValue;
        }

        /// <summary> Adds a new DataVector as a curve to the Display Frame. </summary>
        /// <param name="DataVector"></param>
        /// <returns></returns>
        public bool AddDataVector(IDataVector DataVector, double LeftValue, double RightValue)
        {
            return AddDataVector(DataVector, LeftValue, RightValue, DisplayCurveStyles.Line, -1);
        }
        public bool AddDataVector(IDataVector DataVector, double LeftValue, double RightValue, DisplayCurveStyles CurveStyle)
        {
            return AddDataVector(DataVector, LeftValue, RightValue, CurveStyle, -1);
        }
        public bool AddDataVector(IDataVector DataVector, double LeftValue, double RightValue, DisplayCurveStyles CurveStyle, int InsertAtIndex)
        {
            bool retValue = true;

            // Keeps the caller's hold-back setting. Redraw requests from the curve control during
            // the steps below are then ignored by CurvesParentRedraw, and the repaint decision is
            // left for the end.
            bool disableUpdate = this.m_DisableUpdate;

            this.m_DisableUpdate = true;
            this.curveControl.AddData(DataVector, CurveStyle, InsertAtIndex);
            this.xViewControl.SetData(DataVector);

            // The return value carries the result of SetXLimits here, but GetLimits later
            // overwrites it, so the returned value is GetLimits' result.
            retValue = this.curveControl.SetXLimits(LeftValue, RightValue);

            double curveLeft = 0;
            double curveRight = 0;

            // Gets the curve's X extent so the x-view can draw its full range as well as the
            // window.
            this.curveControl.GetXMinMax(ref curveLeft, ref curveRight);

            double tmp;
            // A reversed request, with LeftValue greater than RightValue, means a reversed axis,
            // so the extent is swapped to the same order. For a request of 10 to 0 and an extent
            // of 0 to 10, the x-view receives 10 and 0.
            if (LeftValue > RightValue)
            {
                tmp = curveLeft;
                curveLeft = curveRight;
                curveRight = tmp;
            }
            
            this.xViewControl.SetCurveLimits(curveLeft, curveRight);

            double left = 0;
            double right = 0;
            double top = 0;
            double bottom = 0;

            retValue = this.curveControl.GetLimits(ref left, ref right, ref top, ref bottom);
            // The x-view receives the requested X window and the Y limits the curve control now
            // reports.
            this.xViewControl.SetDisplayLimits(LeftValue, RightValue, top, bottom);

            if (OnAddDataVectorHandler != null)
                OnAddDataVectorHandler(DataVector);

            // The saved setting is restored before deciding whether to repaint, so a caller that
            // was already holding updates still gets no repaint.
            this.m_DisableUpdate = disableUpdate;
            
            if (!this.m_DisableUpdate)
                this.Refresh();

            return retValue;
        }

        public bool AddDataVector(List<DataVectorInterfaces.IDataVector> DataVectors, double LeftValue, double RightValue, DisplayCurveStyles CurveStyle, int InsertAtIndex )
        {
            return AddDataVector(DataVectors, LeftValue, RightValue, CurveStyle, InsertAtIndex, null);
        }

        /// <summary>
        /// Adds several vectors and then sets the X window once. Only the last vector drives the
        /// x-view and the add event.
        /// </summary>
        public bool AddDataVector(List<DataVectorInterfaces.IDataVector> DataVectors, double LeftValue, double RightValue, DisplayCurveStyles CurveStyle, int InsertAtIndex, List<Color> VectorColors )
        {
            bool retValue = true;

            bool disableUpdate = this.m_DisableUpdate;

            this.m_DisableUpdate = true;

            DataVectorInterfaces.IDataVector insertVector = null;
            DisplayInterfaces.ICurveDisplayInterface curveInterface;

            bool UseColors = true;

            // Colours are used only when at least one is given per vector. Otherwise every curve
            // keeps the colour the curve control assigns.
            if (VectorColors == null || VectorColors.Count < DataVectors.Count)
                UseColors = false;

            // All vectors but the last are added through the overload that also takes the saved
            // hold-back flag. An empty list skips this loop, since Count-1 is -1.
            for (int i = 0; i < DataVectors.Count-1; i++)
            {
                insertVector = DataVectors[i];

                // Each curve's colour comes from the same index in VectorColors. For example,
                // vector 2 gets VectorColors[2].
                curveInterface = this.curveControl.AddData(insertVector, CurveStyle, InsertAtIndex, disableUpdate);

                if (UseColors && curveInterface != null)
                    curveInterface.CurveColor = VectorColors[i];

            }

            // The last vector is added through the overload without the flag, which for a single
            // vector is the same call the single-vector overloads use.
            if (DataVectors.Count > 0)
            {
                insertVector = DataVectors[DataVectors.Count - 1];
                curveInterface = this.curveControl.AddData(insertVector, CurveStyle, InsertAtIndex);

                if (UseColors && curveInterface != null)
                    curveInterface.CurveColor = VectorColors[DataVectors.Count - 1];

            }

            // The limit and x-view steps run only if a vector was added. For an empty list the
            // method returns true without changing the display range.
            if (insertVector != null)
            {
                this.xViewControl.SetData(insertVector);

                retValue = this.curveControl.SetXLimits(LeftValue, RightValue);

                double curveLeft = 0;
                double curveRight = 0;

                this.curveControl.GetXMinMax(ref curveLeft, ref curveRight);

                double tmp;
                if (LeftValue > RightValue)
                {
                    tmp = curveLeft;
                    curveLeft = curveRight;
                    curveRight = tmp;
                }

                this.xViewControl.SetCurveLimits(curveLeft, curveRight);

                double left = 0;
                double right = 0;
                double top = 0;
                double bottom = 0;

                retValue = this.curveControl.GetLimits(ref left, ref right, ref top, ref bottom);
                this.xViewControl.SetDisplayLimits(LeftValue, RightValue, top, bottom);

                if (OnAddDataVectorHandler != null)
                    OnAddDataVectorHandler(insertVector);

            }
            this.m_DisableUpdate = disableUpdate;

            if (!this.m_DisableUpdate)
                this.Refresh();

            return retValue;
        }


        /// <summary> Adds a new DataHolder as a curve to the Display Frame. </summary>
        /// <param name="NewHolder"></param>
        /// <returns></returns>
        public bool AddDataHolder(IDataHolder NewHolder)
        {
            return AddDataHolder(NewHolder, DisplayCurveStyles.Line, -1);
        }

        /// <summary> Adds a new DataHolder as a curve to the Display Frame. </summary>
        /// <param name="NewHolder"></param>
        /// <returns></returns>
        public bool AddDataHolder(IDataHolder NewHolder, DisplayCurveStyles CurveStyle)
        {
            return AddDataHolder(NewHolder, CurveStyle, -1);
        }
        /// <summary>
        /// Accepts the holder only when its Data is an IDataVector. Otherwise nothing is added, no
        /// event is raised and false is returned.
        /// </summary>
        public bool AddDataHolder(IDataHolder NewHolder, DisplayCurveStyles CurveStyle, int InsertAtIndex)
        {
            bool retValue = false;

            // The x-view takes a vector, so the holder's Data must be one before the x-view can
            // show it.
            if (NewHolder.Data != null
                && NewHolder.Data is IDataVector)
            {
                this.curveControl.AddData(NewHolder, CurveStyle, InsertAtIndex);
                this.xViewControl.SetData(NewHolder.Data as IDataVector);

                if (OnAddDataHolderHandler != null)
                    OnAddDataHolderHandler(NewHolder);

                retValue = true;

                if (!this.m_DisableUpdate)
                    this.Refresh();

            }
            return retValue;
        }


        /// <summary> Adds a new DataHolder as a curve to the Display Frame. </summary>
        /// <param name="NewHolder"></param>
        /// <returns></returns>
        public bool AddDataHolder(IDataHolder NewHolder, double LeftValue, double RightValue)
        {
            return AddDataHolder(NewHolder, LeftValue, RightValue, DisplayCurveStyles.Line, -1);
        }
        public bool AddDataHolder(IDataHolder NewHolder, double LeftValue, double RightValue, DisplayCurveStyles CurveStyle)
        {
            return AddDataHolder(NewHolder, LeftValue, RightValue, CurveStyle, -1);
        }
        /// <summary>
        /// Ranged form of AddDataHolder, with the same limit sync as the ranged AddDataVector. It
        /// returns true only when the holder was accepted, even though the limit calls' results
        /// pass through retValue first.
        /// </summary>
        public bool AddDataHolder(IDataHolder NewHolder, double LeftValue, double RightValue, DisplayCurveStyles CurveStyle, int InsertAtIndex)
        {
            bool retValue = false;

            bool disableUpdate = this.m_DisableUpdate;

            this.m_DisableUpdate = true;

            if (NewHolder.Data != null
                && NewHolder.Data is IDataVector)
            {
                this.curveControl.AddData(NewHolder, CurveStyle, InsertAtIndex);
                this.xViewControl.SetData(NewHolder.Data as IDataVector);

                retValue = this.curveControl.SetXLimits(LeftValue, RightValue);

                double curveLeft = 0;
                double curveRight = 0;

                this.curveControl.GetXMinMax(ref curveLeft, ref curveRight);

                double tmp;
                if (LeftValue > RightValue)
                {
                    tmp = curveLeft;
                    curveLeft = curveRight;
                    curveRight = tmp;
                }

                this.xViewControl.SetCurveLimits(curveLeft, curveRight);

                double left = 0;
                double right = 0;
                double top = 0;
                double bottom = 0;

                retValue = this.curveControl.GetLimits(ref left, ref right, ref top, ref bottom);
                this.xViewControl.SetDisplayLimits(LeftValue, RightValue, top, bottom);

                if (OnAddDataHolderHandler != null)
                    OnAddDataHolderHandler(NewHolder);

                retValue = true;
            }
            this.m_DisableUpdate = disableUpdate;
            // A repaint happens only when the holder was accepted and the caller was not holding
            // updates.
            if (retValue && !this.m_DisableUpdate)
                this.Refresh();

            return retValue;
        }

        /// <summary> Removes a DataVector from the Display Frame. </summary>
        /// <param name="NewSample"></param>
        /// <returns></returns>
        public bool RemoveDataVector(IDataVector NewSample)
        {
            // Null is refused before the curve control is called. This method neither repaints nor
            // clears the x-view.
            if (NewSample == null)
                return false;
            
            this.curveControl.RemoveData(NewSample);
            return true;
        }

        /// <summary>Replace data in the control.
        /// 
        /// </summary>
        /// <param name="ItemToReplaceDataHolder"> </param>
        /// <param name="NewItemDataHolder"> </param>
        /// <returns></returns>
        public bool ReplaceData(IDataHolder ItemToReplaceDataHolder, IDataHolder NewItemDataHolder)
        {
            // After the curve control swaps the data, the x-view is pointed at the new data and
            // its range is recomputed.
            bool retValue = this.curveControl.ReplaceData(ItemToReplaceDataHolder, NewItemDataHolder);
           
            if(this.xViewControl != null)
            {
                // If the new holder's Data is not an IDataVector, the cast yields null and the
                // x-view is cleared.
                xViewControl.SetData(NewItemDataHolder.Data as DataVectorInterfaces.IDataVector);
                xViewControl.UpdateDisplayRange();
            }

            return retValue;
        }
        /// <summary>Replace data in the control.
        /// 
        /// </summary>
        /// <param name="ItemToReplaceDataVector"> </param>
        /// <param name="NewItemDataVector"> </param>
        /// <returns></returns>
        public bool ReplaceData(IDataVector ItemToReplaceDataVector, IDataVector NewItemDataVector)
        {
            bool retValue = this.curveControl.ReplaceData(ItemToReplaceDataVector, NewItemDataVector);
            if(this.xViewControl != null)
            {
                xViewControl.SetData(NewItemDataVector);
                xViewControl.UpdateDisplayRange();
            }
            return retValue;
        }
        /// <summary> Call this to retrieve the current limits of the curve in the display . </summary>
        public bool GetLimits(out double Left, out double Right, out double Top, out double Bottom)
        {
            // Placeholder values returned only if there is no curve control. Otherwise they are
            // replaced by its current limits.
            bool retValue = true;
            Left = 1.0;
            Right = 10.0;
            Top = 1.0;
            Bottom = 10.0;

            if(this.curveControl != null)
                 retValue = this.curveControl.GetLimits(ref Left, ref Right, ref Top, ref Bottom);
            return retValue;
        }

        /// <summary>
        /// Sets all four limits on the curve control and copies them to the x-view, together with
        /// the curve's X extent. This switches the scaling mode to Manual.
        /// </summary>
        public bool SetLimits(double LeftValue, double RightValue, double TopValue, double BottomValue)
        {
            bool retValue = false;

            if(this.curveControl != null)
                retValue = this.curveControl.SetLimits(LeftValue, RightValue, TopValue, BottomValue);
            
            // The extent is swapped for a reversed X request, just as in AddDataVector, so the
            // x-view's full range runs the same way as its window.
            if(this.xViewControl != null)
            {
                double curveLeft = 0;
                double curveRight = 0;

                this.curveControl.GetXMinMax(ref curveLeft, ref curveRight);

                double tmp;
                if (LeftValue > RightValue)
                {
                    tmp = curveLeft;
                    curveLeft = curveRight;
                    curveRight = tmp;
                }
                
                this.xViewControl.SetCurveLimits(curveLeft, curveRight);
                this.xViewControl.SetDisplayLimits(LeftValue, RightValue, TopValue, BottomValue);
            }

            // An explicit limit change always ends any automatic scaling mode.
            m_DisplayScaleMode = NorleriaDefines.DisplayScaleModes.Manual;

            if (!this.m_DisableUpdate)
                this.Refresh();

            return retValue;
        }

        /// <summary>
        /// Sets only X on the curve control. The Y limits passed to the x-view are read back from
        /// the curve control, so the vertical window stays where it was. The result comes from
        /// GetLimits when the x-view exists.
        /// </summary>
        public bool SetXLimits(double LeftValue, double RightValue)
        {
            bool retValue = false;

            if (this.curveControl != null)
                retValue = this.curveControl.SetXLimits(LeftValue, RightValue);

            if (this.xViewControl != null)
             {
                 double curveLeft = 0;
                 double curveRight = 0;

                 this.curveControl.GetXMinMax(ref curveLeft, ref curveRight);

                 double tmp;
                 if (LeftValue > RightValue)
                 {
                     tmp = curveLeft;
                     curveLeft = curveRight;
                     curveRight = tmp;
                 }

                 this.xViewControl.SetCurveLimits(curveLeft, curveRight);

                 double left = 0;
                 double right = 0;
                 double top = 0;
                 double bottom = 0;

                 retValue = this.curveControl.GetLimits(ref left, ref right, ref top, ref bottom);
                 this.xViewControl.SetDisplayLimits(LeftValue, RightValue, top, bottom);
             }

            m_DisplayScaleMode = NorleriaDefines.DisplayScaleModes.Manual;

            if (!this.m_DisableUpdate)
                this.Refresh();

            return retValue;
        }

        /// <summary>
        /// Y-only change. The curve control may clamp the request, so the x-view is given the
        /// values read back rather than the ones asked for.
        /// </summary>
        public bool SetYLimits(double TopValue, double BottomValue)
        {
            m_DisplayScaleMode = NorleriaDefines.DisplayScaleModes.Manual;
            bool retValue = this.curveControl.SetYLimits(TopValue, BottomValue);
            
            // make sure that we get back the clamped values.
            this.curveControl.GetYLimits(ref TopValue, ref BottomValue);
            this.xViewControl.SetYDisplayLimits(TopValue, BottomValue);

            if (!this.m_DisableUpdate)
                this.Refresh();

            return retValue;
        }

        public bool SetYLimits(IDataVector DataVector, double TopValue, double BottomValue)
        {
            m_DisplayScaleMode = NorleriaDefines.DisplayScaleModes.Manual;

            bool retValue = this.curveControl.SetYLimits(DataVector, TopValue, BottomValue);

            // make sure that we get back the clamped values.
            this.curveControl.GetYLimits(ref TopValue, ref BottomValue);
            this.xViewControl.SetYDisplayLimits(TopValue, BottomValue);

            if (!this.m_DisableUpdate)
                this.Refresh();

            return retValue;
        }

        [Description("String shown when data changed for signature."), Localizable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public string ChangedDataText
        {
            get {return curveControl.ChangedDataText; }
            set { curveControl.ChangedDataText = value; }
        }

        /// <summary>
        /// Turning the flag on from off first fits all curves, so the display starts fitted before
        /// automatic fitting takes over. Turning it off, or setting it on again, only stores the
        /// flag.
        /// </summary>
        [Browsable(false)]
        public bool AutoFullScale
        {
            get {return curveControl.AutoFullScale;}
            set 
            {
                if(!curveControl.AutoFullScale && value)
                    FullScaleCurves();

                curveControl.AutoFullScale = value;
            }
        }

        public void FullDisplayCurves()
        {
            // Only this scaling method moves itself to the UI thread with Invoke, so it is the
            // only one that can be called from a worker thread.
            if (InvokeRequired)
            {
                Invoke(new ThreadStart(FullDisplayCurves));
                return;
            }

            double left = 0;
            double right = 0;
            double bottom = 0;
            double top = 0;

            // The mode is recorded before scaling, so a handler that runs during the rescale sees
            // FitDisplay.
            m_DisplayScaleMode = NorleriaDefines.DisplayScaleModes.FitDisplay;

            // ScaleMethods works out the fitted limits. Both the x-view's full range and its
            // window are set to those limits.
            ScaleMethods.FullDisplay(curveControl, out left, out right, out top, out bottom);
            this.xViewControl.SetCurveLimits(left, right);
            this.xViewControl.SetDisplayLimits(left, right, top, bottom);
            this.Refresh();
        }

        public void CommonDisplayCurves()
        {
            double left = 0;
            double right = 0;
            double bottom = 0;
            double top = 0;

            // Same steps as FullDisplayCurves with the CommonDisplay calculation. It does not
            // switch threads.
            m_DisplayScaleMode = NorleriaDefines.DisplayScaleModes.CommonDisplay;

            ScaleMethods.CommonDisplay(curveControl, out left, out right, out top, out bottom);
            this.xViewControl.SetCurveLimits(left, right);
            this.xViewControl.SetDisplayLimits(left, right, top, bottom);
            this.Refresh();
        }


        /// <summary>
        /// ScaleMethods applies the fit directly to the curve control. The limits that result are
        /// read back for the x-view, whose full X range is left unchanged.
        /// </summary>
        public void FullScaleCurves()
        {
            m_DisplayScaleMode = NorleriaDefines.DisplayScaleModes.FitAll;

            double left = 0;
            double right = 0;            
            double top = 0;
            double bottom = 0;

            ScaleMethods.FullScale(curveControl);
            this.curveControl.GetLimits(ref left, ref right, ref top, ref bottom);
            this.xViewControl.SetDisplayLimits(left, right, top, bottom);
            this.Refresh();
        }

        /// <summary>
        /// Offset scaling applied by ScaleMethods. The other overload passes ReverseOrder as well.
        /// Both read the limits back into the x-view and repaint.
        /// </summary>
        public void OffsetScaleCurves()
        {
            m_DisplayScaleMode = NorleriaDefines.DisplayScaleModes.OffsetScale;
            double left = 0;
            double right = 0;            
            double top = 0;
            double bottom = 0;

            ScaleMethods.OffsetScale(curveControl);
            this.curveControl.GetLimits(ref left, ref right, ref top, ref bottom);
            this.xViewControl.SetDisplayLimits(left, right, top, bottom);
            this.Refresh();
        }

        public void OffsetScaleCurves(bool ReverseOrder)
        {
            m_DisplayScaleMode = NorleriaDefines.DisplayScaleModes.OffsetScale;
            double left = 0;
            double right = 0;
            double top = 0;
            double bottom = 0;

            ScaleMethods.OffsetScale(curveControl, ReverseOrder);
            this.curveControl.GetLimits(ref left, ref right, ref top, ref bottom);
            this.xViewControl.SetDisplayLimits(left, right, top, bottom);
            this.Refresh();
        }

        /// <summary>
        /// Same read-back pattern as FullScaleCurves, with the common-scale calculation.
        /// </summary>
        public void CommonScaleCurves()
        {
            m_DisplayScaleMode = NorleriaDefines.DisplayScaleModes.CommonScale;
            double left = 0;
            double right = 0;
            double top = 0;
            double bottom = 0;

            ScaleMethods.CommonScale(curveControl);
            this.curveControl.GetLimits(ref left, ref right, ref top, ref bottom);
            this.xViewControl.SetDisplayLimits(left, right, top, bottom);
            this.Refresh();

        }

        public void HideSelectedCurve()
        {
            curveControl.HideSelectedCurve();
            this.Refresh();
        }

        /// <summary>
        /// Unlike HideSelectedCurve, this does not repaint. The change appears at the next refresh.
        /// </summary>
        public void HideAllCurves(bool HideCurve)
        {
            curveControl.HideAllCurves(HideCurve);
        }

        public void DeleteSelectedCurve()
        {
            curveControl.DeleteSelectedCurve();
            this.Refresh();
        }

        [System.ComponentModel.Browsable(false)]
        public int SelectedCurveIndex
        {
            get { return curveControl.SelectedCurveIndex; }
        }

        /// <summary>
        /// Builds a new list on each call, leaving out curves with no vector. Changing the list
        /// does not change the display.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public List<IDataVector> AllDataVectors
        {
            get 
            {
                List<IDataVector> list = new List<IDataVector>();

                foreach (DisplayInterfaces.ICurveDisplayInterface curveInterface in  curveControl.AllCurves)
                    if(curveInterface.DataVector != null)
                        list.Add(curveInterface.DataVector);

                return list;
            }
        }        

        [System.ComponentModel.Browsable(false)]
        public List<IDataVector> SelectedDataVectors
        {
            get
            {
                List<IDataVector> selectedList = new List<IDataVector>();

                foreach (DisplayInterfaces.ICurveDisplayInterface curveInterface in curveControl.AllCurves)
                    if (curveInterface.Selected && curveInterface.DataVector != null)
                        selectedList.Add(curveInterface.DataVector);

                return selectedList;
            }

        }

        /// <summary>
        /// Returns the first selected curve that has a vector, or null. With several selected
        /// curves, the curve order decides which one is returned.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public IDataVector SelectedDataVector
        {
            get
            {
                IDataVector selectedVector = null;

                foreach (DisplayInterfaces.ICurveDisplayInterface curveInterface in curveControl.AllCurves)
                    if (curveInterface.Selected && curveInterface.DataVector != null)
                    {
                        selectedVector = curveInterface.DataVector;
                        break;
                    }
                    
                return selectedVector;
            }

       }

        /// <summary>
        /// The holder getters follow the same rules as the vector ones, but test DataHolder instead
        /// of DataVector.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public List<IDataHolder> AllDataHolders
        {
            get
            {
                List<IDataHolder> list = new List<IDataHolder>();

                foreach (DisplayInterfaces.ICurveDisplayInterface curveInterface in curveControl.AllCurves)
                    if (curveInterface.DataHolder != null)
                        list.Add(curveInterface.DataHolder);

                return list;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public List<IDataHolder> SelectedDataHolders
        {
            get
            {
                List<IDataHolder> selectedList = new List<IDataHolder>();

                foreach (DisplayInterfaces.ICurveDisplayInterface curveInterface in curveControl.AllCurves)
                    if (curveInterface.Selected && curveInterface.DataHolder != null)
                        selectedList.Add(curveInterface.DataHolder);
                                
                return selectedList;
            }

       }

        [System.ComponentModel.Browsable(false)]
        public IDataHolder SelectedDataHolder
        {
            get
            {
                IDataHolder selectedHolder = null;

                foreach (DisplayInterfaces.ICurveDisplayInterface curveInterface in curveControl.AllCurves)
                    if (curveInterface.Selected && curveInterface.DataHolder != null)
                    {
                        selectedHolder = curveInterface.DataHolder;
                        break;
                    }
                
                return selectedHolder;
            }

       }

        [System.ComponentModel.Category("Curve attributes")]
        public bool ShowColorWash
        {
            get { return curveControl.ShowColorWash; }
            set { curveControl.ShowColorWash = value; }
        }

        [System.ComponentModel.Category("Curve attributes")]
        public bool DrawLastColorWash
        {
            get { return curveControl.DrawLastColorWash; }
            set { curveControl.DrawLastColorWash = value; }
        }

        [System.ComponentModel.Category("Curve attributes")]
        public bool DrawReverse
        {
            get { return curveControl.DrawReverse; }
            set { curveControl.DrawReverse = value; }
        }

        [System.ComponentModel.Category("Curve attributes")]
        public bool SingleSelectMode
        {
            get { return curveControl.SingleSelectMode; }
            set { curveControl.SingleSelectMode = value; }
        }

        [System.ComponentModel.Category("Curve attributes")]
        public bool ShowStackLocks
        {
            get { return curveControl.ShowStackLocks; ; }
            set { curveControl.ShowStackLocks = value; }
        }

        public System.Collections.IEnumerator GetToolTypeEnumerator()
        {
            return toolBarControl.GetToolTypeEnumerator();
        }

        public void SetRegion(int LeftPixel, int RightPixel, int TopPixel, int BottomPixel)
        {
            double left = 0;
            double right = 0;
            double top = 0;
            double bottom = 0;

            curveControl.UpdateDisplayRange(LeftPixel, RightPixel, TopPixel, BottomPixel);

            curveControl.GetLimits(ref left, ref right, ref top, ref bottom);
            xViewControl.SetDisplayLimits(left, right, top, bottom);
        }

        public void SetFadedForAllCurves(bool DrawFaded)
        {
            curveControl.SetFadedForAllCurves(DrawFaded);
        }

        public void DrawCurveFaded(bool DrawFaded, IDataVector ACurve)
        {
            curveControl.DrawCurveFaded(DrawFaded, ACurve);
        }

        /// <summary>
        /// Set the selected curve to be the one indicated by the passed vector. 
        /// Call from the Dataset to set the curve accordingly.
        /// </summary>
        /// <param name="DataVector"></param>
        /// <param name="DeselectOthers"></param>
        public void SetSelectedCurve(IDataVector DataVector, bool DeselectOthers)
        {
            this.curveControl.SelectCurveByDataVector(DataVector, DeselectOthers);
        }

        public void SetStackPositionByDataVector(IDataVector DataVector)
        {
            this.curveControl.SetStackPositionByDataVector(DataVector);
            this.Refresh();
        }

        /// <summary>
        /// Handles the UI, workload, and deletes the actual objects. <see cref="ClearAllData"/>. 
        /// </summary>
        public void ClearAllCurves()
        {
            curveControl.ClearAllData();
            xViewControl.SetData(null);
        }

        public void DeSelectAllCurves()
        {
            curveControl.DeSelectAllData();
            if (!m_DisableUpdate)
                this.Refresh();
        }

        public void SelectFromCurveSelect()
        {
             curveControl.SelectFromCurveSelect();
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Description("Retrieves the base interface for the one selected curve.")]
        public DisplayInterfaces.ICurveDisplayPropertiesInterface SelectedCurve
        {
            get { return curveControl.SelectedCurve; }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Description("Retrieves the base interfaces for all displayed curves. Lists are traversed and created in this call so use it judiciously.")]
        public List<DisplayInterfaces.ICurveDisplayPropertiesInterface> AllCurves
        {
            // A new list on each call holding the curve control's curve objects. Changing
            // properties on an entry changes the displayed curve; adding or removing entries does
            // not.
            get
            {
                List<ICurveDisplayPropertiesInterface> list = new List<ICurveDisplayPropertiesInterface>();

                foreach (ICurveDisplayInterface curveInterface in curveControl.AllCurves)
                {
                    list.Add(curveInterface);
                }

                return list;
            }
        }

        /// <summary>
        /// Since this defines order in which curves are drawn - bottom to top - it defines the overlap of one curve 
        /// over another.  Attempting to set a curve position outside the range of existing curves has no effect. 
        /// </summary>
        /// <param name="DataVector"></param>
        /// <param name="NewIndex"></param>
        public bool SetCurvePosition(DataVectorInterfaces.IDataVector DataVector, int NewIndex)
        {
            // Moves a curve to a new position in the drawing order. It returns true when the
            // vector was found and the index was valid, even if the curve was already at that
            // position.
            bool retVal = false;

            int index = 0;

            DisplayInterfaces.ICurveDisplayInterface curveInterface = null;

            // NewIndex must lie within the curves there are, so that Insert can take it back.
            if (NewIndex >= 0 && NewIndex < curveControl.AllCurves.Count)
            {
                // Finds the first curve whose vector is the same object as the one passed in, and
                // its current position.
                foreach (DisplayInterfaces.ICurveDisplayInterface CurveDisplayInterface in this.curveControl.AllCurves)
                {
                    if (CurveDisplayInterface.DataVector == DataVector)
                    {
                        curveInterface = CurveDisplayInterface;
                        index = curveControl.AllCurves.IndexOf(CurveDisplayInterface);
                        break;
                    }
                }

                if (curveInterface != null)
                {
                    if (index != NewIndex)
                    {
                        // Remove then Insert. The range check before the loop keeps NewIndex valid
                        // after the removal. For example, with 3 curves, moving position 0 to 2
                        // removes it, leaving 2, then inserts at 2, which appends it last.
                        curveControl.AllCurves.Remove(curveInterface);
                        curveControl.AllCurves.Insert(NewIndex, curveInterface);
                    }
                    retVal = true;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Changes the colour of the first curve showing this vector. It returns false when no
        /// curve matches, and it does not repaint.
        /// </summary>
        public bool SetCurveColor(DataVectorInterfaces.IDataVector DataVector, Color NewColor)
        {
            bool retVal = false;

            foreach (DisplayInterfaces.ICurveDisplayInterface CurveDisplayInterface in this.curveControl.AllCurves)
            {
                if (CurveDisplayInterface.DataVector == DataVector)
                {
                    CurveDisplayInterface.CurveColor = NewColor;
                    retVal = true;
                    break;
                }
            }

            return retVal;
        }

        public IMetaDataControl GetMetaControlByID(int ControlID)
        {
            return curveControl.GetMetaControlByID(ControlID);
        }

        /// <summary>
        /// Reports the active state of the first tool of the given type, and false when the curve
        /// control holds no such tool.
        /// </summary>
        public bool IsToolActive(DisplayToolTypes ToolType)
        {
            bool retVal = false;

            foreach (DisplayInterfaces.IDrawingToolInterface IDrawingToolInterface in this.curveControl.DisplayTools)
            {
                if (IDrawingToolInterface.ToolType == ToolType)
                {
                    retVal = IDrawingToolInterface.ControlActive;
                    break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Draw the view to the given graphics object.
        /// </summary>
        /// <param name="g">The Object to draw to. </param>
        /// <param name="drawWidth">Width to draw the image to. This value can be different than that of the control.  </param>
        /// <param name="drawHeight">Height to draw the image to.  This value can be different than that of the control.  </param>
        public void Draw(Graphics g, int drawWidth, int drawHeight)
        {
            // Draws into an outside Graphics at any size by resizing the control for the time of
            // the call. Only the background, the frame, the X axis, the left Y axis and the curve
            // area are drawn.
            int origWidth = this.Width;
            int origHeight = this.Height;

            // Changing Width and Height raises resize, which runs UpdateToolSizes. The explicit
            // call below makes sure the layout matches the new size before drawing.
            this.Width = drawWidth;
            this.Height = drawHeight;

            this.UpdateToolSizes();

            g.FillRectangle(m_BkgBrush, 0, 0, this.Width, this.Height);

            if (m_ShowFrame)
                g.DrawRectangle(m_DrawPen, 0, 0, this.Width - 1, this.Height - 1);

            axisControlX.Draw(g);
            axisControlY.Draw(g);
            
            // The axes draw from the origin, but the curve area is offset to the right of the left
            // axis, with one pixel more.
            g.TranslateTransform(axisControlY.Width+1,0);
            
            curveControl.Draw(g, true, true);

            g.ResetTransform();

            // Restoring the size triggers another layout, so the control ends up placed as it was
            // before the call.
            this.Width = origWidth;
            this.Height = origHeight;
        }

        /// <summary>
        /// This method is called any time an element on the display is changed and the sizes and positions
        /// of the display controls must be updated. 
        /// </summary>
        private void UpdateToolSizes()
        {
            // get the minimum size of the two axes
            int xAxisMinWidth = 0;
            // Lays out every child from the minimum sizes. The curve area fills what is left after
            // the axes, the bottom strip and the gap on each side. Any change that can change a
            // size or a visibility must call it.
            int xAxisMinHeight = 0;

            int yAxisMinWidth = 0;
            int yAxisMinHeight = 0;
                
            int toolBarMinWidth = 0;
            int toolBarMinHeight = 0;

            int yAxisMinWidthRight = 0;
            int yAxisMinHeightRight = 0;


            // The gap is the inset on each side. For example, with a frame thickness of 1,
            // ShowFrame true and FixedSingle border, it is 1 + 2 = 3 pixels.
            int gapWidth = m_FrameThickness;
            bool showAnyAxis = true;

            if (!m_ShowFrame)
                gapWidth = 0;

            // Border inset per style. Any style not listed keeps the last computed value.
            switch (this.BorderStyle)
            {
                case System.Windows.Forms.BorderStyle.Fixed3D:
                    m_BorderThickness = 4;
                    break;
                case System.Windows.Forms.BorderStyle.FixedSingle:
                    m_BorderThickness = 2;
                    break;
                case System.Windows.Forms.BorderStyle.None:
                    m_BorderThickness = 0;
                    break;
            }

            gapWidth += m_BorderThickness;
           
            // The slide button is shown whenever either part of the bottom strip is visible.
            showAnyAxis = m_ShowToolBarControl || m_ShowXViewControl;
            buttonXViewSlide.Visible = showAnyAxis;

            axisControlX.GetMinimumSize(ref xAxisMinWidth, ref xAxisMinHeight);
            // Each axis is sized to its minimum before its hidden case is zeroed. A hidden axis
            // keeps a valid size, but the local value used for the curve area's space becomes 0.
            axisControlX.Height = xAxisMinHeight;

            if (!m_XShowAxis)
                xAxisMinHeight = 0;

            axisControlY.GetMinimumSize(ref yAxisMinWidth, ref yAxisMinHeight);
            axisControlY.Width = yAxisMinWidth;

            if(!m_YShowAxis)
                yAxisMinWidth = 0;

            // The X axis is shifted right by the left axis width so its values line up with the
            // curve area above it.
            axisControlX.LeftMargin = yAxisMinWidth;

            axisControlYRight.GetMinimumSize(ref yAxisMinWidthRight, ref yAxisMinHeightRight);
            axisControlYRight.Width = yAxisMinWidthRight;

            if(!m_YShowAxisRight)
                yAxisMinWidthRight = 0;

            // With scroll-bar space allowed, the X axis stops short by the curve indent as well,
            // so its scale matches the narrower drawing area.
            if (curveControl.AllowScrollBarSpace)
                axisControlX.RightMargin = yAxisMinWidthRight + curveControl.CurveIndent;
            else
                axisControlX.RightMargin = yAxisMinWidthRight;

            toolBarControl.GetMinimumSize(ref toolBarMinWidth, ref toolBarMinHeight);

            // A hidden tool bar counts as zero width and height in the calculations below.
            if (m_ShowToolBarControl)
            {
                toolBarControl.Width = toolBarMinWidth;
                toolBarControl.Height = toolBarMinHeight;
            }
            else
            {
                toolBarMinWidth = 0;
                toolBarMinHeight = 0;
            }

            // The x-view takes the bottom row's remaining width after the tool bar, both gaps and
            // the slide button. For example, 400 - 80 - 6 - 20 = 294 pixels.
            if(m_ShowXViewControl)
            {
                xViewControl.Width = this.Width - toolBarMinWidth - gapWidth * 2 - buttonXViewSlide.Width;
                // Without a tool bar, the strip height comes from the x-view's current height, so
                // the row keeps a usable height.
                if (!m_ShowToolBarControl)
                    toolBarMinHeight = xViewControl.Height;
                xViewControl.Height = toolBarMinHeight;
            }

            // The curve area sits between the axes. For example, a width of 400, axes of 60 and 40
            // and a gap of 3 give Left 63 and Width 400 - 60 - 40 - 6 = 294.
            curveControl.Left = yAxisMinWidth + gapWidth;
            curveControl.Width = this.Width - yAxisMinWidth - yAxisMinWidthRight - (gapWidth * 2);

            // When the strip is hidden, its height goes to the curve area. Otherwise the strip
            // height is taken away as well.
            if (m_XViewHidden)
                curveControl.Height = this.Height - xAxisMinHeight - (gapWidth * 2);
            else
                curveControl.Height = this.Height - toolBarMinHeight - xAxisMinHeight - (gapWidth * 2);

            curveControl.Top = gapWidth;

            // The X axis spans the full inner width and starts right under the curve area. Its
            // margins keep its scale aligned with the plot.
            axisControlX.Left = gapWidth;
            axisControlX.Top = curveControl.Bottom;
            axisControlX.Width = this.Width - (gapWidth * 2);

            axisControlY.Height = curveControl.Height;
            axisControlY.Left = gapWidth;
            axisControlY.Top = gapWidth;

            // The right axis sits directly against the curve area's right edge and has the same
            // height.
            axisControlYRight.Height = curveControl.Height;
            axisControlYRight.Left = curveControl.Right;
            axisControlYRight.Top = gapWidth; 

            if(showAnyAxis)
            {
                // In the hidden state, the button stays at the lower right with a left arrow, and
                // the strip is parked 50 pixels beyond it, outside the visible area.
                if (m_XViewHidden)
                {
                    buttonXViewSlide.Image = global::Display2D.Properties.Resources.ArrowLeft;
                    buttonXViewSlide.Left = this.Width - buttonXViewSlide.Width - gapWidth;
                    toolBarControl.Left = buttonXViewSlide.Right + 50;
                    xViewControl.Left = buttonXViewSlide.Right + toolBarMinWidth + 50;
                    buttonXViewSlide.Height = axisControlX.Height/2;
                    buttonXViewSlide.Top = this.Height - buttonXViewSlide.Height-gapWidth;
                }
                else
                {
                    // In the shown state, the button has a right arrow and matches the x-view's
                    // height, and the strip starts at the left gap.
                    buttonXViewSlide.Image = global::Display2D.Properties.Resources.ArrowRight;
                    buttonXViewSlide.Left = this.Width - buttonXViewSlide.Width - gapWidth;
                    toolBarControl.Left = gapWidth;
                    xViewControl.Left = gapWidth + toolBarMinWidth;
                    buttonXViewSlide.Height = xViewControl.Height;
                    buttonXViewSlide.Top = this.Height - buttonXViewSlide.Height-gapWidth;
                }
            }
            // Both strip parts are placed at the bottom whether shown or hidden. Only Left differs
            // between the two states.
            xViewControl.Top = this.Height - toolBarMinHeight - gapWidth;

            toolBarControl.Top = this.Height - toolBarMinHeight - gapWidth;
            
            this.Refresh();
        }

        #region Control Events

        #region Mouse Event Handlers
        /// <summary>
        /// Press on the curve area. m_MouseDown is set first so that drag-over can follow. The
        /// curve control runs the tools, and then the frame's own MouseDown event is raised with
        /// curve-control coordinates.
        /// </summary>
        public void MouseDownEventsHandler(object sender, MouseEventArgs e) 
        {
            m_MouseDown = true;

            bool Selected = false;

            this.curveControl.MouseDownEvent(e, this.curveControl, ref Selected);

            base.OnMouseDown(e);
        }

        /// <summary>
        /// Move over the curve area. The curve control updates tools and position first, then the
        /// frame raises its own MouseMove.
        /// </summary>
        public void MouseMoveEventsHandler(object sender, MouseEventArgs e) 
        {
            bool Selected = false;

            this.curveControl.MouseMoveEvent(e, this.curveControl, ref Selected);

            base.OnMouseMove(e);
        }
        
        /// <summary>
        /// Every active tool gets the key. If any of them reports a handled change through
        /// retValue, the frame repaints once.
        /// </summary>
        private void KeyDownEventsHandler(object sender, KeyEventArgs e) 
        {
            bool retValue = false;
            bool redrawFinal = false;

            foreach (DisplayInterfaces.IDrawingToolInterface IDrawingToolInterface in this.curveControl.DisplayTools)
            {
                if (IDrawingToolInterface.ControlActive)
                    IDrawingToolInterface.KeyDownEvent(e, ref retValue, ref redrawFinal);
            }

            if (retValue)
                this.Refresh();

        }
        
        /// <summary>
        /// Release on the curve area, also called by OnDragDrop with synthetic arguments and a null
        /// sender. It clears m_MouseDown so later drag-overs are not sent on.
        /// </summary>
        public void MouseUpEventsHandler(object sender, MouseEventArgs e) 
        {
            m_MouseDown = false;

            bool Selected = false;

            this.curveControl.MouseUpEvent(e, this.curveControl, ref Selected);

            base.OnMouseUp(e);
        }

        #endregion

        /// <summary>
        /// Redraw request from the curve control. It is ignored while updates are held back, so
        /// batched adds repaint only once at the end.
        /// </summary>
        public void CurvesParentRedraw()
        {
            if(!this.m_DisableUpdate)
                this.Refresh();
        }

        #endregion

        [System.ComponentModel.Category("Curve attributes")]
        public System.Collections.Generic.List<Color> ColorList
        {
            get { return curveControl.ColorList; }
        }

        /// <summary>
        /// The selection colour is also the x-view's drawing colour, so the range view shows the
        /// curve in the same colour as the highlighted plot.
        /// </summary>
        [System.ComponentModel.Category("Curve attributes")]
        public Color SelectedColor
        {
            get { return curveControl.SelectedColor; }
            set 
            { 
                curveControl.SelectedColor = value;
                xViewControl.DrawColor = value;
            }
        }

        [System.ComponentModel.Category("Curve attributes")]
        public float LineThickness
        {
            get { return curveControl.LineThickness; }
            set { curveControl.LineThickness = value; }
        }

        [System.ComponentModel.Category("Curve attributes")]
        public Color BackgroundSelectedColor
        {
            get { return curveControl.BackgroundSelectedColor; }
            set { curveControl.BackgroundSelectedColor = value; }
        }

        [System.ComponentModel.Category("Curve attributes")]
        public bool UseBackgroundSelectedColor
        {
            get { return curveControl.UseBackgroundSelectedColor; }
            set { curveControl.UseBackgroundSelectedColor = value; }
        }

        /// <summary>
        /// Tells the curve control to apply its ColorList again, for example after the list
        /// returned by ColorList has been edited.
        /// </summary>
        public void UpdateFromColorList()
        {
             curveControl.UpdateFromColorList();
        }      

        #region CurveControl Events Handlers

        /// <summary>
        /// Switches the x-view to the newly selected curve's data before telling the host, so the
        /// host sees both in step.
        /// </summary>
        private void curveControl_OnChangeSelectedCurveHandler(IDataVector DataVector)
        {
            this.xViewControl.SetData(DataVector);

            if(this.OnChangeSelectedHandler != null)
                this.OnChangeSelectedHandler(DataVector);

        }

        private void curveControl_OnCurrentPositionHandler(double X, double Y)
        {
            if (this.OnCurrentPositionHandler != null)
                OnCurrentPositionHandler(X, Y);
        }

        /// <summary>
        /// Swaps the frame's context menu for one given by the curve control, for example while a
        /// tool wants its own menu, and restores the original when the curve control releases it.
        /// </summary>
        private void curveControl_OnChangeContextMenuHandler(ContextMenuStrip NewContextMenu, bool UseNewContextMenu)
        {
            if (UseNewContextMenu)
            {
                // The original menu is saved only on the first swap, so a chain of swaps still
                // restores the frame's own menu.
                if (!m_ContextMenuStripChanged)
                {
                    this.m_ContextMenuStrip = this.ContextMenuStrip;
                    m_ContextMenuStripChanged = true;
                }

                this.ContextMenuStrip = NewContextMenu;
            }
            else
            {
                // Restoring happens only if a swap is in place. Releasing twice does nothing.
                if (m_ContextMenuStripChanged)
                {
                    this.ContextMenuStrip = this.m_ContextMenuStrip;
                    m_ContextMenuStripChanged = false;
                }

            }
        }
        #endregion

        #region ToolBar Control Event Handlers

        /// <summary>
        /// A tool-bar click goes through the ActiveToolType setter, which activates the tool on the
        /// curve control. The host is notified afterwards.
        /// </summary>
        private void toolBarControl_OnToolBarChangeHandler(int newToolType)
        {
            ActiveToolType = (DisplayToolTypes)newToolType;

            if (OnChangeActiveToolbarHandler != null)
                OnChangeActiveToolbarHandler(newToolType);
        }

        #endregion

        #region XView Control Event Handlers

        /// <summary>
        /// The user moved or resized the X window in the x-view. The change is ignored when there
        /// are no curves to apply it to.
        /// </summary>
        private void xViewControl_OnXViewXLimitsChangeHandler(double Left, double Right)
        {
            if (this.curveControl.AllCurves.Count > 0)
            {
                this.curveControl.SetXLimits(Left, Right);

                // A manual range change ends any automatic scaling mode.
                m_DisplayScaleMode = NorleriaDefines.DisplayScaleModes.Manual;

                this.Refresh();

                // Host listeners get the X window as asked for, not a value read back from the
                // curve control.
                if (OnXLimitsChangedHandler != null)
                    OnXLimitsChangedHandler(Left, Right);
                
                double top = 0;
                double bottom = 0;

                // may have to clamp y limit change.
                this.curveControl.GetYLimits(ref top, ref bottom);
                
                this.xViewControl.SetYDisplayLimits(top, bottom);
            }
        }

        /// <summary>
        /// The user changed the Y window in the x-view. The request is first checked against the
        /// selected curve's data, then applied and read back, so the x-view shows what the curve
        /// control actually uses.
        /// </summary>
        private void xViewControl_OnXViewYLimitsChangeHandler(double Top, double Bottom)
        {
            ICurveDisplayInterface curveDisplay = this.curveControl.SelectedCurve as ICurveDisplayInterface;

            // With no selected curve the range is not checked here, and only the curve control's
            // own clamping applies.
            if (curveDisplay != null)
                // may have to clamp y limit change.
                ScaleMethods.ValidateRange(this.curveControl, curveDisplay.DataVector, ref Top, ref Bottom);

            this.curveControl.SetYLimits(Top, Bottom);
            
            // make sure that we get back the clamped values.
            this.curveControl.GetYLimits(ref Top, ref Bottom);

            this.xViewControl.SetYDisplayLimits(Top, Bottom);
            m_DisplayScaleMode = NorleriaDefines.DisplayScaleModes.Manual;

            this.Refresh();
        }


        #endregion

        #region Axis Event Handlers       

        /// <summary>
        /// Mouse events from the axes, the tool bar and the x-view are raised on the frame with the
        /// child's coordinates and are not sent to any tool.
        /// </summary>
        private void Control_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseDown(e);
        }

        private void Control_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseMove(e);
        }

        private void Control_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseUp(e);
        }
        #endregion  

        /// <summary>
        /// Axis appearance changes repaint the frame only at design time. At run time the frame
        /// does not repaint here.
        /// </summary>
        private void UpdateParameters()
        {
            if (DesignMode)
                this.Refresh();
        }

        #region ToolSlider Event Handlers

        /// <summary>
        /// One animation step. It moves the tool bar and the x-view 20 pixels in the current
        /// direction and, with SlideDisplay, moves the plot one pixel. When the end position is
        /// reached it stops the timer, allows painting again and redoes the layout.
        /// </summary>
        private void timerSlider_Tick(object sender, EventArgs e)
        {
            int step = 20;
            // The left end position equals the inset computed by UpdateToolSizes, and it is 0 when
            // the frame is hidden.
            int gap = m_FrameThickness + m_BorderThickness;

            if (!m_ShowFrame)
                gap = 0;

            if (m_ToolSliderMove == ToolSliderMoveTypes.MoveLeft)
            {
                // The last step is shortened to land exactly on the gap. For example, with Left 5,
                // gap 3 and step 20, the step becomes 2 and Left ends at 3.
                if(toolBarControl.Left - step <= gap)
                    step = toolBarControl.Left-gap;

                toolBarControl.Left -= step;
                xViewControl.Left -= step;

                // The plot shrinks one pixel per tick only while the X axis still reaches into the
                // button's height at the bottom, so it stops once there is room for the strip.
                if (m_SlideDisplay && axisControlX.Bottom > this.Height - gap - buttonXViewSlide.Height)
                {
                    curveControl.Height -= 1;
                    axisControlY.Height -= 1;
                    axisControlX.Top -= 1;
                }

                // Arrived. Painting is allowed again and the timer stops. UpdateToolSizes then
                // sets the final positions, including the curve area's height.
                if (toolBarControl.Left <= gap)
                {
                    m_AllowPaint = true;
                    timerSlider.Enabled = false;
                    m_toolTipViewFinder.SetToolTip(this.buttonXViewSlide, m_XViewSliderToolTip);


                    m_ToolSliderMove = ToolSliderMoveTypes.Idle;
                    UpdateToolSizes();
                }
            }
            // Sliding out to the right. No step is clamped, because the strip only has to pass the
            // right edge.
            if (m_ToolSliderMove == ToolSliderMoveTypes.MoveRight)
            {
                xViewControl.Left += step;
                toolBarControl.Left += step;

                // The plot grows one pixel per tick until the X axis reaches the bottom inset.
                if (m_SlideDisplay && axisControlX.Bottom < this.Height - gap)
                {
                    curveControl.Height += 1;
                    axisControlY.Height += 1;
                    axisControlX.Top += 1;
                }

                // Done once the tool bar has moved fully past the right edge. The final layout
                // then puts everything in the hidden state.
                if (toolBarControl.Left > this.Width)
                {
                    m_AllowPaint = true;
                    timerSlider.Enabled = false;
                    m_toolTipViewFinder.SetToolTip(this.buttonXViewSlide, m_XViewSliderToolTip);

                    m_ToolSliderMove = ToolSliderMoveTypes.Idle;
                    UpdateToolSizes();
                }
            }
        }

        /// <summary>
        /// Starts a slide in the opposite direction. m_XViewHidden is flipped at once, so a layout
        /// that runs during the slide already uses the target state.
        /// </summary>
        private void buttonXViewSlide_Click(object sender, EventArgs e)
        {
            timerSlider.Interval = 10;

            // Frame painting is paused until the slide ends. The tick handler restores it.
            m_AllowPaint = false;

            if (m_XViewHidden)
            {
                m_XViewHidden =false;
                m_ToolSliderMove = ToolSliderMoveTypes.MoveLeft;

                // Without smooth sliding, room for the strip is made at once by shrinking the
                // curve area and the Y axis by the strip height and raising the X axis.
                if (!m_SlideDisplay)
                {
                    buttonXViewSlide.Height = xViewControl.Height; 
                    buttonXViewSlide.Top = Height - buttonXViewSlide.Height;

                    curveControl.Height -= buttonXViewSlide.Height;
                    axisControlY.Height -= buttonXViewSlide.Height;
                    axisControlX.Top -= buttonXViewSlide.Height;
                }
                timerSlider.Enabled = true;
            }
            else
            {
                // Hiding needs no resize at the start. The curve area gets back the strip's space
                // in the final UpdateToolSizes call.
                m_XViewHidden = true;
                m_ToolSliderMove = ToolSliderMoveTypes.MoveRight;
                timerSlider.Enabled = true;
            }
        }

        #endregion
    }
}
