/*
 * Declares six int-backed enumerations in the Galbetec namespace, each numbered from zero in
 * declaration order.
 */
using UnityEngine;
namespace Galbetec
{
    public enum ORIPOINT
    {
        /// <summary>
        /// CENTER is 0, the default for any ORIPOINT left unset.
        /// </summary>
        CENTER,
        LEFT_UP,
        LEFT_BOTTOM,
        RIGHT_BOTTOM,
        RIGHT_UP,
        BOTTOM_CENTER,
        TOP_CENTER,
        LEFT_CENTER,
        RIGHT_CENTER
    }
    public enum RENDER_TYPE
    {
        Sprite,
        RibbonTrail,
        Cone,
        CustomMesh,
    }
    public enum STYPE
    {
        BILLBOARD,
        BILLBOARD_SELF,
        XZ
    }
    public enum UVTYPE
    {
        /// <summary>
        /// None is 0, so an unassigned UVTYPE field reads as None.
        /// </summary>
        None, TextureSheetAnimation, Scroll
    }
    public enum RSTYPE
    {
        /// <summary>
        /// none
        /// </summary>
        NONE,
        SIMPLE,
        CURVE,
    }
    public enum STRETCH_TYPE
    {
        /// <summary>
        /// Vertical is 0, so a default STRETCH_TYPE is Vertical.
        /// </summary>
        Vertical,
        Horizontal,
    }
}
