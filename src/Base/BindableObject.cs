/*
 * Gives data-bound objects change notification: a property setter calls SetField, which stores the
 * new value and raises PropertyChanged only when the value differs, with byte arrays compared by
 * content through ByteArrayContentComparer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace GalviDex.Base
{
	[DataContract]
	public class BindableObject : INotifyPropertyChanged
	{
		#region Event handlers
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion Event handlers

		protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(
				this,
				new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Returns true only when the field was replaced and the event raised, so callers can skip
		/// follow-up work when nothing changed.
		/// </summary>
		protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
		{
			// Identical bytes in a new array count as no change.
			bool arrayEqualityCheck =
			typeof(T) == typeof(byte[]) ? ByteArrayContentComparer.Default.Equals(field as byte[], value as byte[])
										: EqualityComparer<T>.Default.Equals(field, value);

			if (arrayEqualityCheck)
			{
				return false;
			}

			field = value;
			OnPropertyChanged(propertyName);
			return true;
		}


		
	}

	public class ByteArrayContentComparer : EqualityComparer<byte[]>
	{
		internal static ByteArrayContentComparer Default = new ByteArrayContentComparer();

		public override bool Equals(byte[] b1, byte[] b2)
		{
			// Same reference, including both null, counts as equal.
			if (b1 == b2)
				return true;
			if (b1 == null || b2 == null)
				return false;
			return b1.SequenceEqual(b2);
		}

		public override int GetHashCode(byte[] bytes)
		{
			if (bytes == null)
				return 0;

			return bytes.GetHashCode();
		}
	}

}
