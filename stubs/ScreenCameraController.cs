// Plain stand-in for the outside screen-transition asset's camera controller, written from its
// caller; not the real asset. The swipe is kept as state the host can show.
namespace BeautifulTransitions._Demo.Transitions.Scripts
{
    public class ScreenCameraController : UnityEngine.MonoBehaviour
    {
        public bool swiping;
        public void StartSwipe() => swiping = true;
    }
}
