using System;

namespace SimulacniJadro
{
    /// <summary>
    /// Implementuje funkce nad datem a časem.
    /// </summary>
    static class DatumACas
    {
        /// <summary>
        /// Vrací číslo dne v týdnu pro zadané datum.
        /// </summary>
        public static int CisloDne(DateTime datumCas)
        {
            // Days are numbered Monday 1 to Sunday 7, unlike DayOfWeek where Sunday is 0;
            // restriction day lists use this numbering.
            switch (datumCas.DayOfWeek)
            {
                case DayOfWeek.Friday:
                    return 5;
                case DayOfWeek.Monday:
                    return 1;
                case DayOfWeek.Saturday:
                    return 6;
                case DayOfWeek.Sunday:
                    return 7;
                case DayOfWeek.Thursday:
                    return 4;
                case DayOfWeek.Tuesday:
                    return 2;
                case DayOfWeek.Wednesday:
                    return 3;
                default:
                    return 0;
            }
        }
    }
}
