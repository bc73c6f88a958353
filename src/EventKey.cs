/*
 * Defines event keys: EventNone as the zero value, plus a language-change event.
 */
using UnityEngine;


public enum EventKey
{
    EventNone,
    EventLanguageChange,
}
