// A plain, small stand-in for RootMotion.Dynamics (the PuppetMaster asset-store plug-in, which can't
// be had here), written from the game's calls. It only keeps the weights the game reads and writes:
// there is no ragdoll simulation. The host's prefab builder fills `muscles`.

using UnityEngine;

namespace RootMotion.Dynamics
{
    public class PuppetMaster : MonoBehaviour
    {
        public float pinWeight = 1f;
        public float muscleWeight = 1f;
        public Muscle[] muscles = new Muscle[0];
    }

    public class Muscle
    {
        public Props props = new Props();

        public class Props
        {
            public float pinWeight = 1f;
            public float muscleWeight = 1f;
        }
    }
}
