/*
 * Static pass-through to Unity's Screen size, read fresh on every property access.
 */
using UnityEngine;
using CharacterController = CustomCharacterController;


namespace EnergyBarToolkit
{
    public class Screen2
    {
        public static int width { get { return Screen.width; } }
        public static int height { get { return Screen.height; } }
    }
}
