/*
 * Wraps Wwise objects as serializable Unity fields. Each class stores a typed reference asset,
 * exposes it through the base ObjectReference property, and reports its WwiseObjectType. The
 * action methods on RTPC, State, Switch and Trigger first check IsValid and do nothing when it
 * fails. Otherwise they pass the AkSoundEngine result code to Verify. State and Switch also report
 * a group type and send GroupId along with Id. CallbackFlags only holds a raw bit value.
 */
using System;
using UnityEngine;

namespace AK.Wwise
{
	[Serializable]
	public class AcousticTexture : BaseType
	{
		public WwiseAcousticTextureReference WwiseObjectReference;

		public override WwiseObjectReference ObjectReference
		{
			get => WwiseObjectReference;
			// The setter uses "as", so a reference of another Wwise type is stored as null rather
			// than throwing.
			set => WwiseObjectReference = value as WwiseAcousticTextureReference;
		}

		public override WwiseObjectType WwiseObjectType => WwiseObjectType.AcousticTexture;
	}


	[Serializable]
	public class AuxBus : BaseType
	{
		public WwiseAuxBusReference WwiseObjectReference;

		public override WwiseObjectReference ObjectReference
		{
			get => WwiseObjectReference;
			set => WwiseObjectReference = value as WwiseAuxBusReference;
		}

		public override WwiseObjectType WwiseObjectType => WwiseObjectType.AuxBus;
	}


	[Serializable]
	public class CallbackFlags
	{
		/// <summary>
		/// Raw flag bits as an unsigned integer; nothing in this class interprets them.
		/// </summary>
		public uint value;
	}


	[Serializable]
	public class RTPC : BaseType
	{
		public WwiseRtpcReference WwiseObjectReference;
		public override WwiseObjectReference ObjectReference { get => WwiseObjectReference; set => WwiseObjectReference = value as WwiseRtpcReference; }

		public override WwiseObjectType WwiseObjectType => WwiseObjectType.GameParameter;

		public void SetValue(GameObject gameObject, float value)
		{
			if (IsValid())
			{
				// Passing the game object scopes the value to that object, unlike SetGlobalValue,
				// which omits it.
				var result = AkSoundEngine.SetRTPCValue(Id, value, gameObject);
				Verify(result);
			}
		}

		public float GetValue(GameObject gameObject)
		{
			// Stays 0 and is returned as-is when the reference is invalid, because the query is
			// skipped.
			var value = 0f;
			if (IsValid())
			{
				// The in/out query kind handed to GetRTPCValue: 1 when no game object is given, 2
				// when one is.
				var infoCount = (gameObject == null) ? 1 : 2;
				var result = AkSoundEngine.GetRTPCValue(Id, gameObject, 0, out value, ref infoCount);
				Verify(result);
			}
			return value;
		}

		public void SetGlobalValue(float value)
		{
			if (IsValid())
			{
				var result = AkSoundEngine.SetRTPCValue(Id, value);
				Verify(result);
			}
		}

		/// <summary>
		/// Reuses GetValue with a null object, which takes the query kind 1 path.
		/// </summary>
		public float GetGlobalValue() => GetValue(null);
	}


	[Serializable]
	public class State : BaseGroupType
	{
		public WwiseStateReference WwiseObjectReference;

		public override WwiseObjectReference ObjectReference
		{
			get => WwiseObjectReference;
			set => WwiseObjectReference = value as WwiseStateReference;
		}

		public override WwiseObjectType WwiseObjectType => WwiseObjectType.State;
		public override WwiseObjectType WwiseObjectGroupType => WwiseObjectType.StateGroup;

		public void SetValue()
		{
			if (IsValid())
			{
				// Only the group and state IDs are passed, with no game object, so the state is
				// not tied to one object.
				var result = AkSoundEngine.SetState(GroupId, Id);
				Verify(result);
			}
		}
	}



	[Serializable]
	public class Switch : BaseGroupType
	{
		public WwiseSwitchReference WwiseObjectReference;
		public override WwiseObjectReference ObjectReference { get => WwiseObjectReference; set => WwiseObjectReference = value as WwiseSwitchReference; }

		public override WwiseObjectType WwiseObjectType => WwiseObjectType.Switch;
		public override WwiseObjectType WwiseObjectGroupType => WwiseObjectType.SwitchGroup;

		public void SetValue(GameObject gameObject)
		{
			if (IsValid())
			{
				// Unlike State, the switch is set on a specific game object.
				var result = AkSoundEngine.SetSwitch(GroupId, Id, gameObject);
				Verify(result);
			}
		}
	}



	[Serializable]
	public class Trigger : BaseType
	{
		public WwiseTriggerReference WwiseObjectReference;
		public override WwiseObjectReference ObjectReference { get => WwiseObjectReference; set => WwiseObjectReference = value as WwiseTriggerReference; }

		public override WwiseObjectType WwiseObjectType => WwiseObjectType.Trigger;

		public void Post(GameObject gameObject)
		{
			if (IsValid())
			{
				// Fires the trigger on the given game object.
				var result = AkSoundEngine.PostTrigger(Id, gameObject);
				Verify(result);
			}
		}
	}
}
