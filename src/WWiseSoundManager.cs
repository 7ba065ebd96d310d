/*
 * Routes the sound manager's calls to the Wwise engine. Init loads the default bank asynchronously
 * and runs the base initialization only after that load succeeds. Play and toggle calls post
 * events with this object as the emitter. Bank and sound names pass through
 * ToscanaTools.GetSoundEvent before reaching Wwise, and loaded banks are kept in bankInfo under
 * that mapped name with their in-memory pointer. Destroying the object unloads the default bank,
 * and pausing the application suspends the engine.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class WWiseSoundManager : SoundManager
{
	// event names should be defined in WWiseSoundManager script
	private const string SOUND_ID_ENABLE_SFX = "EffectsOn";
	private const string SOUND_ID_DISABLE_SFX = "EffectsOff";
	private const string SOUND_ID_ENABLE_MUSIC = "MusicOn";
	private const string SOUND_ID_DISABLE_MUSIC = "MusicOff";

	public Dictionary<string, IntPtr> bankInfo;
	public string defaultSoundBank = string.Empty;
	
	private void OnDestroy()
	{
		UnloadBank(defaultSoundBank);
	}



	public override void Init()
	{
		bankInfo = new Dictionary<string, IntPtr>();
		// If the load fails, base.Init never runs; the error is only logged.
		LoadBankAsync(defaultSoundBank, () => 
		{ 
			base.Init();
		}, (string _error)=>{ 
			Debug.LogError(_error); 
		});
	}

	/// <summary>
	/// Base state updates first, then the matching Wwise toggle event is posted.
	/// </summary>
	public override void EnableSFX(bool enable)
	{
		base.EnableSFX(enable);
		SendWWiseEvent(enable ? SOUND_ID_ENABLE_SFX: SOUND_ID_DISABLE_SFX);
	}

	public override void EnableMusic(bool enable)
	{
		base.EnableMusic(enable);
		SendWWiseEvent(enable ? SOUND_ID_ENABLE_MUSIC: SOUND_ID_DISABLE_MUSIC);
	}

	public override void PlaySound(string soundId)
	{
		SendWWiseEvent(ToscanaTools.GetSoundEvent(soundId));
	}

	public override void PlayMusic(string musicId)
	{
		SendWWiseEvent(ToscanaTools.GetSoundEvent(musicId));
	}

	#region WWiseControls   

	public void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			AkSoundEngine.Suspend ();
		}
		else
		{
			AkSoundEngine.WakeupFromSuspend ();
		}
	}

	public void LoadBank(string name)
	{
		AkBankManager.LoadBank (ToscanaTools.GetSoundEvent(name), false, false);
	}

	public void LoadBankAsync(string _bankName, Action _OnDone=null, Action<string> _OnFail=null)
	{
		// The mapped name is the bankInfo key, so UnloadBank maps the name the same way before
		// removing it.
		_bankName = ToscanaTools.GetSoundEvent(_bankName);
		AkBankManager.LoadBankAsync (_bankName, (uint in_bankID, IntPtr in_InMemoryBankPtr, AKRESULT in_eLoadResult, uint in_memPoolId, object in_Cookie)=>{
			if (in_eLoadResult == AKRESULT.AK_Success)
			{				
				bankInfo[_bankName] = in_InMemoryBankPtr;
				_OnDone.SafeInvoke();
			}
			else
			{				
				_OnFail.SafeInvoke("[" + GetType().Name + "] Error loading bank: " + in_bankID + " -- " + in_eLoadResult);
			}
		});
	}
		
	public void UnloadBank(string _bankName)
	{
		_bankName = ToscanaTools.GetSoundEvent(_bankName);
		AkBankManager.UnloadBank (_bankName);
		bankInfo.Remove(_bankName);
	}

	private void SendWWiseEvent(string soundId)
	{
		AkSoundEngine.PostEvent(soundId, gameObject);
	}

	#endregion
}
