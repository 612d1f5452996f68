/*
 * Enumerates m-element combinations of character positions in v, in lexicographic order of the
 * indices, and returns the characters boxed in an object array. counter holds the current
 * ascending indices and starts at 0..m-1. FirstCombination yields that first set. Each
 * NextCombination call advances it and returns false once counter[0] reaches n-m, which marks the
 * last combination. Example with m=2, n=3: {0,1}, then {0,2} with true, then {1,2} with false.
 */
using System;
namespace AddinExpress.AddIns.xlRandomFill {
    public class Combinations {
        private int[] counter;
        uint m;
        uint n;
        string v;

        /// <summary>
        /// Throws when m exceeds n.
        /// </summary>
        public Combinations(ref string v, uint m, uint n)
        {
            if (m > n) {
                throw new System.Exception("m cannot be more than n");
            }
            this.v = v;
            this.m = m;
            this.n = n;
            counter = new int[m];
            for (int i = 0; i < counter.Length; i++) {
                counter[i] = i;
            }
        }

        public bool FirstCombination(out object[] outv)
        {
            outv = new object[m];
            for (uint b = 0; b < m; b++) {
                outv[b] = v[counter[b]];
            }
            if (m == n || m == 0) {
                return false;
            } else {
                return true;
            }
        }


        public bool NextCombination(out object[] outv)
        {
            // The last index is raised if it is below n-1. Otherwise the rightmost index a still
            // below n-m+a is raised, and every index after it is reset to follow on by one: with
            // n=4, {0,3} becomes {1,2}.
            if (counter[(int)(m - 1)] < n - 1) {
                counter[(int)(m - 1)]++;
            } else {
                for (uint a = m - 2; a >= 0; a--) {
                    if ((counter[(int)(a)] < (n - m) + a)) {
                        counter[(int)(a)]++;
                        for (uint b = a + 1; b < m; b++) {
                            counter[(int)(b)] = counter[(int)(b - 1)] + 1;
                        }
                        break;
                    }
                }
            }
            outv = new object[m];
            for (uint b = 0; b < m; b++) {
                outv[b] = v[counter[(int)(b)]];
            }

            if (counter[0] == n - m) {
                return false;
            } else {
                return true;
            }
        }
    }
}
