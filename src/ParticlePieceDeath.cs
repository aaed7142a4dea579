/*
 * Emits every configured particle-piece instruction at this transform, in order, on death.
 */
using UnityEngine;

public class ParticlePieceDeath : AbstractDeath
{
    public ParticlePieceInstruction[] instruction;

    public override void die(bool _visualOnly)
    {
        for (int i = 0; i < instruction.Length; i++)
        {
            ParticlePiecePool.EmitParticles(instruction[i], transform.position, transform.rotation);
        }
    }
}
