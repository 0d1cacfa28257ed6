/*
 * Delegate type for callbacks that receive the current simulation time.
 */
using System;

namespace AnimacniJadroLib
{
    public delegate void NovyCasSimulace(DateTime casSimulace);
}
