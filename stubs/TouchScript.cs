// Stand-in for the TouchScript package: the empty types that src/'s using and its two TapGesture
// fields need. Touch input itself is the example's clicks.
namespace TouchScript.Gestures
{
    public class TapGesture
    {
    }
}

namespace TouchScript.Gestures.TransformGestures
{
    public class TransformGesture
    {
    }
}
