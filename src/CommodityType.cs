/*
 * Declares two commodity kinds, Weapon and Gold, as enum values 0 and 1.
 */
using UnityEngine;
public enum CommodityType
{
    Weapon,
    Gold
}
