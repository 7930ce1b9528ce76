/*
 * Holds one static flag, SkipConfirmSkills, which is shared by all code and starts as true.
 */
using UnityEngine;

public class Options : MonoBehaviour
{
    public static bool SkipConfirmSkills = true;
}
