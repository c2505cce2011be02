/*
 * Defines a serializable Unity component with no fields and an empty Main method.
 */
using UnityEngine;
using System;

[Serializable()]
public class HighscoreTable : MonoBehaviour
{

    public void Main()
    {
    }
}
