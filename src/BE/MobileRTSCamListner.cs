/*
 * Declares callbacks for touch, drag, long-press and wheel input; each touch-style event receives
 * a Ray and the wheel a float.
 */
using UnityEngine;

namespace BE
{
    public interface MobileRTSCamListner
    {
        void OnTouchDown(Ray ray);
        void OnTouchUp(Ray ray);
        void OnTouch(Ray ray);
        void OnDragStart(Ray ray);
        void OnDragEnd(Ray ray);
        void OnDrag(Ray ray);
        void OnLongPress(Ray ray);
        void OnMouseWheel(float fValue);
    }
}
