using System;
using System.Collections.Generic;

namespace SimulacniJadro
{
    public class Vyhybka<TIdentifikator,TDelka> where TDelka : IComparable<TDelka>, IConvertible
    {
        private bool obsazena;
        /// <summary>
        /// Vrací, nebo nastavuje, zda je výhybka obsazena.
        /// Při nastavení nastaví obsazenost i všem pomocným kolejím.
        /// </summary>
        public bool Obsazena
        {
            get { return obsazena; }
            set
            {
                obsazena = value;
                // Occupancy is pushed to every track of the switch, so tracks and switch always
                // show the same state after a set.
                foreach (Kolej<TIdentifikator,TDelka> kolej in seznamKoleji.Koleje)
                {
                    kolej.Obsazena = value;
                }
            }
            
        }

        private Vlak<TIdentifikator,TDelka> rezervovana;
        /// <summary>
        /// Zajišťuje rezervaci výhybky pro vlak.
        /// Odebere pomocným kolejím předchozí rezervaci a přidá jim novou, pokud není nulová.
        /// </summary>
        /// <value>Rezervující vlak.</value>
        public Vlak<TIdentifikator,TDelka> Rezervovana
        {
            get { return rezervovana; }
            internal set
            {
                // The previous reservation is still in rezervovana while this loop runs. That is
                // why the field is updated only after the loop. Setting null just clears it, and
                // setting the same train removes it and adds it again.
                foreach (Kolej<TIdentifikator,TDelka> kolej in seznamKoleji.Koleje)
                {
                    //Pokud byla výhybka rezervovaná, odebere se předchozí rezervace
                    if (rezervovana != null)
                    {
                        kolej.Rezervace.Remove(rezervovana);
                    }
                    if(value != null)
                    {
                        kolej.Rezervace.Add(value);
                    }
                }
                rezervovana = value;
            }
        }
        /// <summary>
        /// Umožňuje projít všechny koleje
        /// v dané výhybce
        /// </summary>
        public IEnumerable<Kolej<TIdentifikator,TDelka>> Koleje
        {
            get { return seznamKoleji.Koleje; }
        }

        string oznaceni;
        public string Oznaceni
        {
            get { return oznaceni;}
            set { oznaceni = value; }
        }
        SeznamKoleji<TIdentifikator,TDelka> seznamKoleji = new SeznamKoleji<TIdentifikator, TDelka>();

        /// <summary>
        /// Konstruktor výhybky.
        /// Při konstrukci všem kolejím nastaví příslušnost k dané výhybce.
        /// </summary>
        /// <param name="koleje">Seznam pomocných kolejí náležících k výhybce</param>
        public Vyhybka(IEnumerable<Kolej<TIdentifikator,TDelka>> koleje)
        {
            // Ownership is assigned before the track is added. If PridatKolej throws, the
            // exception propagates and that track keeps its reference to this switch.
            foreach (Kolej<TIdentifikator,TDelka> kolej in koleje)
            {
                kolej.PrislusnostKVyhybce = this;
                try
                {
                    seznamKoleji.PridatKolej(kolej);
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }
        public override string ToString()
        {
            // Output looks like "V1: ano, Rezervovaná: ne {K1;K2;}".
            string retezec = Oznaceni + ": " + (Obsazena ? "ano" : "ne") + ", Rezervovaná: " + (Rezervovana == null ? "ne" : Rezervovana.ToString()) + " {";
            foreach(Kolej<TIdentifikator,TDelka> kl in Koleje)
            {
                retezec += kl.Oznaceni + ";";
            }
            retezec += "}";
            return retezec;
        }
    }
}
