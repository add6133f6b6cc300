/*
 * Immutable bundle of a goal key, a bone amount and an optional scarf; the two-argument
 * constructor leaves Scarf null, and ToString formats all three for logs.
 */
using System;

namespace Assets.Scripts.Goals
{
    public class Reward
    {
        public Reward(int key, int bones, string scarf)
        {
            Bones = bones;
            Scarf = scarf;
            Key = key;
        }

        public Reward(int key, int bones)
        {
            Bones = bones;
            Scarf = null;
            Key = key;
        }

        public int Bones { get; private set; }
        public string Scarf { get; private set; }
        public int Key { get; private set; }

        public override string ToString()
        {
            return String.Format("{0}:: Bones: {1}, Scarf: {2}", Key, Bones, Scarf);
        }
    }
}
