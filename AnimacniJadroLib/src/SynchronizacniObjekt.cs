/*
 * Holds one shared static object for use as a lock.
 */
using System;

namespace AnimacniJadroLib
{
    class SynchronizacniObjekt
    {
        public static Object objekt = new Object();
    }
}
