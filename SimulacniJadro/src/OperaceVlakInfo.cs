/*
 * Converts OperaceVlak values to and from their underlying int and maps each one to a Czech
 * display name.
 */
namespace SimulacniJadro
{
    public static class OperaceVlakInfo
    {
        public static int DejIndex(OperaceVlak operaceVlak)
        {
            return (int)operaceVlak;
        }

        /// <summary>
        /// Casts without a range check, so an int with no matching member still yields an
        /// OperaceVlak value.
        /// </summary>
        public static OperaceVlak DejOperaci(int index)
        {
            return (OperaceVlak)index;
        }

        public static string DejNazev(OperaceVlak operaceVlak)
        {
            switch (operaceVlak)
            {
                case OperaceVlak.Zadna:
                    {
                        return "žádná";
                    }
                case OperaceVlak.Precislovani:
                    {
                        return "přečíslování";
                    }
                case OperaceVlak.Spojeni:
                    {
                        return "spojení";
                    }
                case OperaceVlak.Rozpojeni:
                    {
                        return "rozpojení";
                    }
                // Values outside the four named members, such as ones produced by DejOperaci, get
                // an empty name.
                default:
                    {
                        return string.Empty;
                    }
            }
        }
    }
}
