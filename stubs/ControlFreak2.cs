// Stand-in for the ControlFreak2 input asset: the rig's tilt roll switch that the game turns on and
// off, as data only.
using UnityEngine;

namespace ControlFreak2
{
    public class InputRig : MonoBehaviour
    {
        public TiltConfig tilt = new TiltConfig();

        public class TiltConfig
        {
            public AxisBinding rollBinding = new AxisBinding();
        }

        public class AxisBinding
        {
            public bool enabled;
        }
    }
}
