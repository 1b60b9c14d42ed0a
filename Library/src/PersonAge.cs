using System;

namespace Library
{
    /// <summary>
    /// Ages from dates of birth and back, as of today.
    /// </summary>
    public static class PersonAge
    {
        // The age at the last birthday.
        public static int CalcAgeLast(DateTime dob)
        {
            DateTime today = DateTime.Today;
            int age = today.Year - dob.Year;
            if (today.Month < dob.Month || (today.Month == dob.Month && today.Day < dob.Day)) age--;
            return age;
        }

        // A date of birth that gives the age: today's date, age years back.
        public static DateTime CalcDateOfBirth(int age)
        {
            return DateTime.Today.AddYears(-age);
        }
    }
}
