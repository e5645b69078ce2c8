using UnityEngine;

public class AppEnums : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}

/// <summary>
/// Start-up and play states in the order the game passes them; code compares them with < and >.
/// </summary>
public enum GameState
{
	/// <summary>
	/// A state's position is its value. Put new states where they occur in the flow, not at the
	/// end, or the comparisons shift.
	/// </summary>
	PushConfig, PushConfigFinish, MqttConnect, MqttConnectFinish, InitMonoSingletonFinish, Login, LoginFinish, MainUI, Matching, InBattle, OutBattle
}

public enum AppState
{
	Fight
}

public enum AppMode
{
	Normal
}

/// <summary>
/// Foster board state: FuMo while a harvest runs, FuMoFinish while idle.
/// </summary>
public enum YangChengState
{
	FuMo, FuMoFinish
}

public enum FightState
{
	StayStill, CountDown, PickUp
}

public enum WeaponCommand
{
	Create, Cancel, Save
}

public enum ActionPhase
{
	Idle, Run, Attack, SpecialAttack, PickedUp, CrashExplore, DieWatchBattle
}

public enum SortType
{
	Next
}
