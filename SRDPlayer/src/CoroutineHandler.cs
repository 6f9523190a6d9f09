/*
 * Declares an empty Singleton subclass; all behaviour comes from the Singleton base.
 */
using UnityEngine;

public class CoroutineHandler : Singleton<CoroutineHandler>
{
}
