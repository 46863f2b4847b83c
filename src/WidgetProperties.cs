/*
 * Declares a recorder mode enum and a field-only container for a widget's style, size limits, drag
 * zone, shadow border, lock rectangle and keys.
 */
namespace DrateZa
{
    public enum eRecorderMode
    {
        NormalMode = 0,
        /// <summary>
        /// Implicitly numbered 1, following NormalMode's explicit 0.
        /// </summary>
        PTRMode
    };


    public class WidgetProperties
    {
        public eWidgetStyle style;

        //Sizes:
        public sSize sizeMax;
        public sSize sizeMin;

        // Dragging properties
        public sRectangle dragHotZone;

        // Rendering properties
        public int shadowBorder;

        public sRectangle LockRect;
        
        /// <summary>
        /// Null until assigned.
        /// </summary>
        public int[] vkKeyToIgnore;
    }
}
