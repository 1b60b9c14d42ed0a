using System;

namespace Library
{
    /// <summary>
    /// A client's age, from a date of birth or a typed age: the age at the last birthday and at
    /// the nearest one. Changed says whether either age moved, so callers refresh only then.
    /// </summary>
    public class MyAge
    {
        public DateTime DOB = DateTime.Today;
        public int AgeLast = -1;
        public int AgeNearest = -1;

        public bool Changed(DateTime dob)
        {
            int last = AgeLast, nearest = AgeNearest;
            DOB = dob.Date;
            AgeLast = PersonAge.CalcAgeLast(DOB);
            // Past the middle of the year since the last birthday, the next one is nearer.
            DateTime prev = DOB.AddYears(AgeLast), next = DOB.AddYears(AgeLast + 1);
            AgeNearest = (DateTime.Today - prev) >= (next - DateTime.Today) ? AgeLast + 1 : AgeLast;
            return AgeLast != last || AgeNearest != nearest;
        }

        public bool Changed(int age)
        {
            return Changed(PersonAge.CalcDateOfBirth(age));
        }
    }
}
