/*
 * Holds one validation message: its kind, the file line it refers to, the rubrica code and the
 * text. CompareTo orders messages only by Linha, so a list of them can be sorted into file order.
 */
using System;

namespace DalreVan
{
    public class LogValidacao : IComparable<LogValidacao>
    {
        public string Tipo { get; set; }
        
        public int Linha { get; set; }
        public string Rubrica { get; set; }
        public string Texto { get; set; }
        
        /// <summary>
        /// Messages on the same line compare as equal, and List.Sort is not stable, so their
        /// relative order after sorting is not kept.
        /// </summary>
        public int CompareTo(LogValidacao other)
        {
            
            if (this.Linha > other.Linha) return 1;
            if (this.Linha == other.Linha) return 0;
            return -1;
        }

        public LogValidacao()
        {

        }
        public LogValidacao(string tipo, int linha, string rubrica, string texto)
        {
            this.Tipo = tipo;
            this.Linha = linha;
            this.Rubrica = rubrica;
            this.Texto = texto;
        }

        ~LogValidacao()
        {

        }
        
    }
}
