/*
 * Base for one named, typed header value bound to a DeviceAssignVarCode descriptor, with optional
 * per-angle copies. Create picks the BelvalixHeadItem<T> that matches the descriptor's ValueType.
 * It then binds the descriptor and angle through SetDeviceAssignVarCode, which derives the var
 * code and angle index used by the getters and by Name. Subclasses hold the value itself.
 */
using System;
using Telsadex.BelvalixCore.Extensions;

namespace Telsadex.BelvalixCore
{
	internal abstract class BelvalixHeadBaseItem : IBelvalixHeadBaseItem
	{
		/// <summary>
		/// Multiplier that places the angle number in the hundreds of the var code.
		/// </summary>
		public const int c100 = 100;
		public const int cAngleIndexDefault = -1;

		protected string mValue;
		protected int mVarCode	= 0;
		protected int mAngle; // -1 if not used

		protected DeviceAssignVarCode mDeviceAssignVarCode;

		public string Name
		{
			get { return GetName(); }
		}

		public abstract string Value { get; set; }
		public abstract bool ExistsValidValue();
		public abstract bool CanIgnored();
		public abstract void SetValue(object value);
		public abstract object GetValue();
		public abstract BelvalixHeadBaseItem Clone();

		public int GetVarCode()
		{
			return mVarCode;
		}

		public int GetOpCodeSet()
		{
			return mDeviceAssignVarCode.OpCodeSet;
		}

		public int GetOpCodeGet()
		{
			return mDeviceAssignVarCode.OpCodeGet;
		}

		public int GetAngle ()
		{
			return mAngle;
		}

		public int GetAngleAsBinCode()
		{
			// Bit mask for the angle: angle 0 gives 1 and angle 2 gives 4; for angle -1, C# masks
			// the shift count to 31, which gives int.MinValue.
			return 1 << mAngle;
		}

		public void SetDeviceAssignVarCode(DeviceAssignVarCode davc)
		{
			SetDeviceAssignVarCode(davc, cAngleIndexDefault);
		}

		public void SetDeviceAssignVarCode(DeviceAssignVarCode davc, int angle)
		{
			// Angle
			if (davc.IsAngle) {
				// For an angle item whose CodeAssign uses only the low two bits, the angle is
				// folded into the code: VarCode 5 at angle 1 gives (1+1)*100+5 = 205, and at the
				// default angle -1 it gives 0*100+5 = 5. Other CodeAssign values keep VarCode
				// unchanged.
				mVarCode = (davc.CodeAssign & 0x03) == davc.CodeAssign ? (angle + 1) * c100 + davc.VarCode : davc.VarCode;
				mAngle = angle;
			}
			else {
				mVarCode = davc.VarCode;
				// Non-angle items ignore the angle argument.
				mAngle = -1;
			}
			mDeviceAssignVarCode = davc;
		}

		public DeviceAssignVarCode GetDeviceAssignVarCode()
		{
			return mDeviceAssignVarCode;
		}

		/// <summary>
		/// Angle items get the prefix A1, A2 or A3 for angles 0, 1 and 2; any other angle,
		/// including -1, leaves the bare name.
		/// </summary>
		private string GetName()
		{
			string name = mDeviceAssignVarCode.Name;
			if (mDeviceAssignVarCode.IsAngle) {
				switch (mAngle) {
					case 0:
						name = "A1" + name;
						break;

					case 1:
						name = "A2" + name;
						break;

					case 2:
						name = "A3" + name;
						break;
				}
			}
			return name;
		}

		/// <summary>
		/// A value type that is not listed throws NotSupportedException; otherwise the item is
		/// returned already bound to dvc and angle.
		/// </summary>
		public static BelvalixHeadBaseItem Create(DeviceAssignVarCode dvc, int angle)
		{
			BelvalixHeadBaseItem headItem = null;

			if (dvc.ValueType == typeof(string))
				headItem = new BelvalixHeadItem<string>();
			else if (dvc.ValueType == typeof(ushort))
				headItem = new BelvalixHeadItem<ushort>();
			else if (dvc.ValueType == typeof(short))
				headItem = new BelvalixHeadItem<short>();
			else if (dvc.ValueType == typeof(uint))
				headItem = new BelvalixHeadItem<uint>();
			else if (dvc.ValueType == typeof(int))
				headItem = new BelvalixHeadItem<int>();
			else if (dvc.ValueType == typeof(float))
				headItem = new BelvalixHeadItem<float>();
			else if (dvc.ValueType == typeof(ulong))
				headItem = new BelvalixHeadItem<ulong>();
			else if (dvc.ValueType == typeof(double))
				headItem = new BelvalixHeadItem<double>();
			else if (dvc.ValueType == typeof(ProtocolAutoSendCluster))
				headItem = new BelvalixHeadItem<ProtocolAutoSendCluster>();
			else {
				throw new NotSupportedException();
			}

			if (headItem != null)
				headItem.SetDeviceAssignVarCode(dvc, angle);

			return headItem;
		}

	}
}
