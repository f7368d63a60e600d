// Stand-in for the Unity engine's UI: graphics print when they are enabled or disabled, outlines when
// their colour changes.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        internal override void EnabledChanged()
        {
            Host.Print((enabled ? "enabled " : "disabled ") + name);
        }
    }

    public class Image : Graphic
    {
    }

    public class RawImage : Graphic
    {
    }

    public class Text : Graphic
    {
    }

    public class Button : Behaviour
    {
    }

    public class Outline : Behaviour
    {
        private Color color;

        public Color effectColor
        {
            get => color;
            set
            {
                if (color != value)
                {
                    color = value;
                    Host.Print("outline " + name + " " + value);
                }
            }
        }
    }
}
