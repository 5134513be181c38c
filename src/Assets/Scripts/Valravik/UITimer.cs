/*
 * Declares an empty Unity component that has no fields or behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Valravik
{
    public class UIGame42Timer : MonoBehaviour
    {

    }
}
