[System.Serializable]
public sealed class SupernovaCameraLocations{
	public string levelName;
	public UnityEngine.Vector3[] camPos = new UnityEngine.Vector3[2]; //cam pos (left,right)
	public UnityEngine.Vector3[] camRot = new UnityEngine.Vector3[2]; //cam angle (left,right)

	public void NewCam(string _LevelName, int side, UnityEngine.Vector3 _Pos, UnityEngine.Vector3 _Rot){
		if (camPos.Length < 2) {
			camPos = new UnityEngine.Vector3[2]; // cam max 2 for left and right side
			camRot = new UnityEngine.Vector3[2];
		}
		levelName = _LevelName;
		camPos[side] = _Pos;
		camRot[side] = _Rot;
	}
}
