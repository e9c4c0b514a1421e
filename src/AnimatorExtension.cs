/*
 * Adds an Animator extension that reports whether a parameter with the given name exists, using a
 * linear scan.
 */
using UnityEngine;

public static class AnimatorExtension
{
    public static bool ExistParameter(this Animator ani, string name)
    {
        for (int i = 0; i < ani.parameterCount; i++)
        {
            if (ani.parameters[i].name.Equals(name))
            {
                return true;
            }
        }

        return false;
    }
}
