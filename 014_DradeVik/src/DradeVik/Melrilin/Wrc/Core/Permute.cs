namespace DradeVik.Melrilin.Wrc.Core
{
    using System;

    /// <summary>
    /// Clase que permite realizar permutaciones
    /// </summary>
    public class Permute
    {
        private string[] combinations;
        private int combIx;

        /// <summary>
        /// Intercambia dos caracteres
        /// </summary>
        /// <param name="a">un char</param>
        /// <param name="b">un char</param>
        private void swap(ref char a, ref char b)
        {
            // Equal chars are left alone; duplicate chars still give repeated strings.
            if (a == b)
            {
                return;
            }
            char temp = b;
            b = a;
            a = temp;
        }
        /// <summary>
        /// Metodo que genera todas las permutaciones de la lista
        /// </summary>
        /// <param name="list">caracteres a permutar</param>
        /// <param name="comb">array donde se guardan las permutaciones</param>
        public void setper(char[] list, string[] comb)
        {
            // An empty list gives m = -1, so k never equals m and the loop never runs; nothing is
            // stored.
            int x = list.Length - 1;
            combinations = comb;
            // Resetting the index lets one instance be reused for a new list.
            combIx = 0;
            go(list, 0, x);
        }
        /// <summary>
        /// Metodo recursivo que genera las permutaciones
        /// </summary>
        /// <param name="list">caracteres a permutar</param>
        /// <param name="k">parametro entero</param>
        /// <param name="m">parametro entero</param>
        private void go(char[] list, int k, int m)
        {
            if (k == m)
            {
                combinations[combIx] = new String(list);
                combIx++;
                return;
            }
            for (int i = k; i <= m; i++)
            {
                // Swapping back after recursion restores the list, so each level starts from the
                // same order.
                swap(ref list[k], ref list[i]);
                go(list, k + 1, m);
                swap(ref list[k], ref list[i]);
            }
        }
    }
}
