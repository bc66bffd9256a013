/*
 * Holds an optional UTC instant with change notification, shows it as local text, and writes it to
 * XML as a round-trip string. Stamp and Clear are the only public ways to change the value, apart
 * from the XML property. Two stamps are equal when they hold the same instant.
 */
using System;
using System.Xml.Serialization;
using Prism.Mvvm;

namespace Belrador.Common.DTO
{
    [Serializable]
    public sealed class BelradorTimestampUTC : BindableBase, IEquatable<BelradorTimestampUTC>
    {
        private DateTimeOffset? _TimestampUTC;

        [XmlIgnore]
        public string TimeStampLocal => TimestampUTC?.ToLocalTime().ToString("yyyy-MM-dd HH:mm") ?? "Never";

        [XmlIgnore]
        public DateTimeOffset? TimestampUTC
        {
            get => _TimestampUTC;
            private set
            {
                // SetProperty returns true only when the value changes, so repeated identical sets
                // raise no events. TimeStampLocal has no setter, so its notification has to be
                // raised here.
                if (SetProperty(ref _TimestampUTC, value))
                {
                    RaisePropertyChanged(nameof(TimeStampLocal));
                }
            }
        }

        /// <summary>
        /// DateTimeOffset.UtcNow has a zero offset, so the stored value is always in UTC.
        /// </summary>
        public void Stamp() => TimestampUTC = DateTimeOffset.UtcNow;
        public void Clear() => TimestampUTC = null;

        [XmlElement("TimestampUTC")]
        public string TimestampUTCForXML
        {
            // The "o" format keeps the offset and fractional seconds, so Parse can read the value
            // back exactly. A cleared stamp gives null.
            get => TimestampUTC?.ToString("o") ?? null;
            set
            {
                // Blank or whitespace-only XML text reads back as cleared. Other text goes through
                // the private setter, so deserialising raises the same notifications as Stamp.
                // Text that cannot be parsed makes Parse throw.
                if (string.IsNullOrWhiteSpace(value)) TimestampUTC = null;
                else TimestampUTC = DateTimeOffset.Parse(value);
            }
        }

        public static bool operator !=(BelradorTimestampUTC item1, BelradorTimestampUTC item2) => !(item1 == item2);
        public static bool operator ==(BelradorTimestampUTC item1, BelradorTimestampUTC item2)
        {
            // The cast to object avoids calling this operator again. Two nulls are equal, and null
            // never equals an instance.
            if ((object)item1 == null) return (object)item2 == null;
            return item1.Equals(item2);
        }

        public bool Equals(BelradorTimestampUTC other)
        {
            if ((object)other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // Equal instants are equal even when their offsets differ, because DateTimeOffset
            // compares by UTC time; a cleared stamp equals only another cleared stamp.
            return TimestampUTC == other.TimestampUTC;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;

            var item = obj as BelradorTimestampUTC;
            return ((object)item != null) && Equals(item);
        }

        /// <summary>
        /// A cleared stamp hashes like a null Nullable. DateTimeOffset hashes by UTC time, so equal
        /// instants with different offsets hash alike, which matches Equals.
        /// </summary>
        public override int GetHashCode() => TimestampUTC.GetHashCode();
    }
}
