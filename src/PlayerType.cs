/*
 * Tells the human player apart from an AI player, with Player as the zero value.
 */
using UnityEngine;

public enum PlayerType
{
    Player,
    AIPlayer
}
