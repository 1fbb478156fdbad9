// Stand-in for the engine's vehicle package: its driving runs on the engine's physics, so these
// are empty; the host moves the car.
using UnityEngine;

public class CarController : MonoBehaviour { }
public class CarAudio : MonoBehaviour { }
public class CarUserControl : MonoBehaviour { }
