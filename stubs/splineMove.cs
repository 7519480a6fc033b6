// Stand-in for the spline walker that the game takes from an outside package: the scripts only
// enable it to set a passenger walking along its path, and nothing walks here.
using UnityEngine;

namespace SWS {
    public class splineMove : MonoBehaviour { }
}
