/*
 * Three owner tags, def, My and AI, with def as the zero value.
 */
using UnityEngine;

public enum _propType
{
    def,
    My,
    AI
}
