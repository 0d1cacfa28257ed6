using System;
using System.Collections.Generic;

namespace SimulacniJadro
{
    /// <summary>
    /// Omezení vlaků, která nemají vliv na fyzické chování vlaků.
    /// </summary>
    /// <typeparam name="TIdentifikator"></typeparam>
    /// <typeparam name="TDelka"></typeparam>
    public class OmezeniVlaku<TIdentifikator, TDelka>  where TDelka : IComparable<TDelka>, IConvertible
    {
        /// <summary>
        /// Operace s vlakem.
        /// </summary>
        public OperaceVlak Operace { get; set; }

        /// <summary>
        /// Vlaky, které se zúčastní operace.
        /// </summary>
        public List<Vlak<TIdentifikator,TDelka>> VlakyOperace { get; set; }

        /// <summary>
        /// Dny ve kterých jede vlak.
        /// </summary>
        public List<int> Dny { get; set; }

        /// <summary>
        /// Vytvoří omezení pro dny v kterých jede vlak.
        /// </summary>
        /// <param name="dny">Dny ve kterých jede vlak.</param>
        public OmezeniVlaku(List<int> dny) 
        {
            // Only the days are set here. Operace becomes Zadna and VlakyOperace stays null, so
            // ToString prints only the days part.
            Dny = dny;
            Operace = OperaceVlak.Zadna;
            VlakyOperace = null;
        }

        /// <summary>
        /// Vytvoří omezení pro operace s vlaky.
        /// </summary>
        /// <param name="operace">Operace s vlakem.</param>
        /// <param name="vlakyOperace">Vlaky, které se zúčastní operace.</param>
        public OmezeniVlaku(OperaceVlak operace, List<Vlak<TIdentifikator,TDelka>> vlakyOperace)
        {
            // Dny is left null. ToString treats a null list and an empty list alike and prints no
            // days part.
            Operace = operace;
            VlakyOperace = vlakyOperace;
            Dny = null;
        }

        /// <summary>
        /// Vytvoří omezení jak pro dny ve kterých jede vlak, tak pro operace s vlakem.
        /// </summary>
        /// <param name="dny">Dny ve kterých jede vlak.</param>
        /// <param name="operace">Operace s vlakem.</param>
        /// <param name="vlakyOperace">Vlaky, které se zúčastní operace.</param>
        public OmezeniVlaku(List<int> dny, OperaceVlak operace, List<Vlak<TIdentifikator,TDelka>> vlakyOperace)
        {
            // No argument is checked, so any list may be null or empty.
            Dny = dny;
            Operace = operace;
            VlakyOperace = vlakyOperace;
        }

        /// <summary>
        /// Vrátí textovou reprezentaci tohoto objektu.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Each part appears only when it is set, so a restriction with nothing set gives an
            // empty string. Example: days 1 and 3 with no operation give "Dny:[1,3];  ".
            return (Dny != null && Dny.Count > 0 ? "Dny:[" + ToStringDny() + "];  " : "") +
                   (Operace != OperaceVlak.Zadna ? OperaceVlakInfo.DejNazev(Operace) + ";  " : "") +
                   (VlakyOperace != null && VlakyOperace.Count > 0 ? "VlakyOperace:[" + ToStringVlakyOperace() + "]" : "");
        }

        private string ToStringDny()
        {
            string text = "";
            foreach(int den in Dny)
            {
                text += den.ToString() + ",";
            }
            // The loop leaves a trailing comma, for example "1,3,", and this turns it into "1,3".
            // With no days the result stays empty.
            text = text.TrimEnd(',');

            return text;
        }

        private string ToStringVlakyOperace()
        {
            string text = "";
            foreach(Vlak<TIdentifikator,TDelka> vlak in VlakyOperace)
            {
                // Each train is written by its own ToString.
                text += vlak + ",";
            }
            text = text.TrimEnd(',');

            return text;
        }
    }
}
