// Stand-in for Unity's UnityScript runtime, not Unity itself: the Array that TakeRandom fills and reads.
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array
    {
        readonly List<object> items = new List<object>();

        // Setting the item just past the end adds it
        public object this[int index]
        {
            get { return items[index]; }
            set
            {
                if (index == items.Count)
                {
                    items.Add(value);
                }
                else
                {
                    items[index] = value;
                }
            }
        }

        public int length
        {
            get { return items.Count; }
        }
    }
}
