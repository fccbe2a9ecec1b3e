/*
 * Flags with one bit each, so shake targets combine; for example, Position|Scale = 3.
 */
using System;


[Flags]
public enum GoShakeType
{
    Position = 1 << 0,
    Scale = 1 << 1,
    Eulers = 1 << 2
}
