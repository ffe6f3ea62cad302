// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using System.Globalization;

namespace FapiAccessLayer
{
    /// <summary>
    /// One step of a step parameter: the device's number for it and its name. A step whose name the stand-in does
    /// not know is named by its number.
    /// </summary>
    public class Step
    {
        public Step(int id)
            : this(id, id.ToString(CultureInfo.InvariantCulture))
        {
        }

        protected Step(int id, string name)
        {
            ID = id;
            Name = name;
        }

        /// <summary>
        /// The device's number of the step.
        /// </summary>
        public int ID { get; }

        /// <summary>
        /// The step's name.
        /// </summary>
        public string Name { get; }

        public static bool operator ==(Step left, Step right) => Equals(left, right);

        public static bool operator !=(Step left, Step right) => !Equals(left, right);

        /// <summary>
        /// Steps are equal when they are steps of the same parameter with the same number.
        /// </summary>
        public override bool Equals(object obj) => obj is Step other && other.GetType() == GetType() && other.ID == ID;

        /// <inheritdoc />
        public override int GetHashCode() => HashCode.Combine(GetType(), ID);

        /// <inheritdoc />
        public override string ToString() => Name;

        /// <summary>
        /// The step of TStep with the answered number.
        /// </summary>
        internal static TStep FromNumber<TStep>(uint number) where TStep : Step => (TStep)Activator.CreateInstance(typeof(TStep), (int)number);

        /// <summary>
        /// The name at the step's number among the given names, else the number.
        /// </summary>
        protected static string NameOf(int id, params string[] names) =>
            id >= 0 && id < names.Length ? names[id] : id.ToString(CultureInfo.InvariantCulture);
    }
}
