/*
 * Stores one header value of type T in two forms, its text in mValue and its typed object, plus a
 * validity flag. Text set through Value is converted to T with the invariant culture, or to a
 * ProtocolAutoSendCluster. When that conversion throws, the text is retried as a raw object, which
 * succeeds only for string items and otherwise marks the item invalid with null text. GetValue
 * returns null while the item is invalid.
 */
using System;
using System.Globalization;
using Telsadex.BelvalixCore.Extensions;

namespace Telsadex.BelvalixCore
{
	internal class BelvalixHeadItem<T> : BelvalixHeadBaseItem
	{
		bool mValid;
		T mValueObject;
		Type mType;

		public override void SetValue(object value)
		{
			SetValueObject(value);
		}

		public BelvalixHeadItem()
		{
			mType = typeof(T);
		}

		public override string Value
		{
			get
			{
				return mValue;
			}
			set
			{
				SetValueString(value);
			}
		}

		public override bool ExistsValidValue()
		{
			return mValid;
		}

		public override bool CanIgnored()
		{
			// Only string items can be skipped, and only when their value is null, empty or
			// whitespace.
			return mType == typeof(string) && String.IsNullOrWhiteSpace(mValueObject as string);
		}

		public override object GetValue()
		{
			if (!mValid)
				return null;
			return mValueObject;
		}

		public override BelvalixHeadBaseItem Clone()
		{
			var item = new BelvalixHeadItem<T>();
			item.mValue			= mValue;
			item.mVarCode		= mVarCode;
			item.mAngle			= mAngle;
			item.mValid			= mValid;
			item.mValueObject   = mValueObject;
			return item;
		}

		private void SetValueString(string value)
		{
			try {
				// ProtocolAutoSendCluster is built from the text by its own constructor; other
				// types are parsed with the invariant culture, so a float reads "1.5" with a dot
				// whatever the machine's locale.
				if (mType == typeof(ProtocolAutoSendCluster))
					mValueObject = (T) (object) new ProtocolAutoSendCluster(value);
				else
					mValueObject = (T) Convert.ChangeType(value, mType, CultureInfo.InvariantCulture);
				mValue = value;
				mValid = true;
			}
			catch {
				SetValueObject(value);
			}
		}

		private void SetValueObject(object value)
		{
			bool isT = value is T;
			if (isT || mType == typeof(string)) {
				SetValueInternal((T) value);
			}
			else {
				mValue = null;
				mValid = false;
			}
		}

		private void SetValueInternal(T value)
		{
			mValueObject = value;
			// The text form is the value's ToString, so numbers are formatted with the current
			// culture, unlike the parsing above.
			mValue = value != null ? value.ToString() : null;
			mValid = true;
		}
	}
}
