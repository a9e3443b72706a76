using System.ComponentModel;

using DisplayInterfaces;

namespace Display2DTools
{
    /// <summary>
    /// Makes the drawing tools of the toolbar.
    /// </summary>
    public class ToolFactory : Component, IToolFactory
    {
        public ToolFactory()
        { }

        public ToolFactory(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>
        /// The pointer for ShowTools, the crosshair cursor for Cursor; null for other types.
        /// </summary>
        public IDrawingToolInterface GetToolObject(DisplayToolTypes ToolType)
        {
            switch (ToolType)
            {
                case DisplayToolTypes.ShowTools:
                    return new PointerTool();
                case DisplayToolTypes.Cursor:
                    return new CursorTool();
            }
            return null;
        }
    }
}
