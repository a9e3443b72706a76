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

        public IDrawingToolInterface GetToolObject(DisplayToolTypes ToolType)
        {
            return null;
        }
    }
}
