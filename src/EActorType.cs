/*
 * Lists actor types; Count follows the real entries and equals their number.
 */
using System;

[Serializable]
public enum EActorType
{
    Kato,
    Count,
    ForceTo32Bytes = 0x7fffffff
};
