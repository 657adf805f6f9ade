// Stand-in for RCC_Settings, the car controller asset's settings, which can't be had here: only the
// two steering flags that Game_Script sets.
public class RCC_Settings {
	public static readonly RCC_Settings instance = new RCC_Settings ();

	public bool useSteeringWheelForSteering;
	public bool useAccelerometerForSteering;
}
