// Stand-in for Unity's particle systems (the Unity engine is not rebuilt; nothing is simulated or drawn): a
// system keeps its settings, plays and stops, and counts the particles emitted until their lifetime ends.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ParticleSystemRenderMode { Billboard = 0, Stretch = 1, HorizontalBillboard = 2, VerticalBillboard = 3, Mesh = 4 }

    public enum ParticleSystemSimulationSpace { Local = 0, World = 1 }

    public class ParticleSystem : Component
    {
        readonly List<float> particleDeaths = new List<float>();
        float playStartedAt = -1f;
        internal bool emissionEnabled = true;
        internal MinMaxCurve emissionRate = new MinMaxCurve(10f);
        internal Burst[] bursts = new Burst[0];

        public float startLifetime { get; set; } = 5f;

        public float startSize { get; set; } = 1f;

        public float startSpeed { get; set; } = 5f;

        public Color startColor { get; set; } = Color.white;

        public float startDelay { get; set; }

        public float duration { get; set; } = 5f;

        public bool loop { get; set; } = true;

        public bool playOnAwake { get; set; } = true;

        public int maxParticles { get; set; } = 1000;

        /// <summary>
        /// Only stored: playing never advances it, unlike Unity, where time follows the playback
        /// position.
        /// </summary>
        public float time { get; set; }

        public bool isPlaying
        {
            get { return playStartedAt >= 0f && (loop || Time.time - playStartedAt < duration); }
        }

        /// <summary>
        /// Always false, even after Pause, which here stops the system; in Unity, Pause freezes the
        /// particles and isPaused then reads true.
        /// </summary>
        public bool isPaused { get { return false; } }

        public int particleCount
        {
            get
            {
                particleDeaths.RemoveAll(death => death <= Time.time);
                // Continuous emission counts as rate times lifetime from the moment of play, with
                // no ramp-up and no startDelay. With the defaults, 10 per second times 5 seconds
                // gives 50 at once, where Unity's count grows from zero.
                int continuous = isPlaying && emissionEnabled ? (int)Math.Ceiling(emissionRate.constantMax * startLifetime) : 0;
                return Math.Min(maxParticles, particleDeaths.Count + continuous);
            }
        }

        public EmissionModule emission { get { return new EmissionModule(this); } }

        public MainModule main { get { return new MainModule(this); } }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            playStartedAt = Time.time;
            // Every burst fires at once at play with its maxCount, ignoring its time and minCount;
            // Unity fires each burst at its time with a count between the two.
            foreach (Burst b in bursts) Emit(b.maxCount);
            if (withChildren) foreach (ParticleSystem child in Children()) child.Play(false);
        }

        public void Stop() { Stop(true); }

        public void Stop(bool withChildren)
        {
            playStartedAt = -1f;
            if (withChildren) foreach (ParticleSystem child in Children()) child.Stop(false);
        }

        public void Pause() { Stop(); }

        public void Clear() { Clear(true); }

        public void Clear(bool withChildren)
        {
            particleDeaths.Clear();
            if (withChildren) foreach (ParticleSystem child in Children()) child.Clear(false);
        }

        public bool IsAlive() { return IsAlive(true); }

        public bool IsAlive(bool withChildren)
        {
            return isPlaying || particleCount > 0 || (withChildren && Children().Any(c => c.IsAlive(false)));
        }

        public void Emit(int count)
        {
            for (int i = 0; i < count && particleDeaths.Count < maxParticles; i++) particleDeaths.Add(Time.time + startLifetime);
        }

        /// <summary>
        /// The params are ignored, so each particle lives for startLifetime; Unity uses the
        /// overrides set in the params.
        /// </summary>
        public void Emit(EmitParams emitParams, int count) { Emit(count); }

        public void Emit(Vector3 position, Vector3 velocity, float size, float lifetime, Color32 color)
        {
            if (particleDeaths.Count < maxParticles) particleDeaths.Add(Time.time + lifetime);
        }

        public void Emit(Particle particle) { Emit(particle.position, particle.velocity, particle.startSize, particle.startLifetime, particle.startColor); }

        public void SetParticles(Particle[] particles, int size)
        {
            particleDeaths.Clear();
            for (int i = 0; i < size; i++) particleDeaths.Add(Time.time + particles[i].remainingLifetime);
        }

        IEnumerable<ParticleSystem> Children()
        {
            return GetComponentsInChildren<ParticleSystem>(true).Where(p => p != this);
        }

        public struct Particle
        {
            public Vector3 position { get; set; }

            public Vector3 velocity { get; set; }

            public float startSize { get; set; }

            public float startLifetime { get; set; }

            public float remainingLifetime { get; set; }

            public Color32 startColor { get; set; }

            public float rotation { get; set; }

            /// <summary>
            /// Gives the start color only; Unity also applies the colour-over-lifetime modules.
            /// </summary>
            public Color32 GetCurrentColor(ParticleSystem system) { return startColor; }
        }

        public struct EmitParams
        {
            public Vector3 position { get; set; }

            public Vector3 velocity { get; set; }

            public float startSize { get; set; }

            public float startLifetime { get; set; }

            public Color32 startColor { get; set; }
        }

        public struct MinMaxCurve
        {
            public float constantMin, constantMax;

            public MinMaxCurve(float constant) { constantMin = constantMax = constant; }

            public MinMaxCurve(float min, float max) { constantMin = min; constantMax = max; }

            public float constant { get { return constantMax; } set { constantMin = constantMax = value; } }

            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        public struct MinMaxGradient
        {
            public Color color { get; set; }

            public MinMaxGradient(Color color) : this() { this.color = color; }

            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
        }

        public struct Burst
        {
            public float time { get; set; }

            public short minCount { get; set; }

            public short maxCount { get; set; }

            public Burst(float time, short count) : this() { this.time = time; minCount = maxCount = count; }

            public Burst(float time, short minCount, short maxCount) : this() { this.time = time; this.minCount = minCount; this.maxCount = maxCount; }
        }

        /// <summary>As in Unity, a struct whose setters write through to its system.</summary>
        public struct EmissionModule
        {
            readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system) { this.system = system; }

            public bool enabled { get { return system.emissionEnabled; } set { system.emissionEnabled = value; } }

            public MinMaxCurve rate { get { return system.emissionRate; } set { system.emissionRate = value; } }

            public int burstCount { get { return system.bursts.Length; } }

            public int GetBursts(Burst[] bursts)
            {
                int n = Math.Min(bursts.Length, system.bursts.Length);
                Array.Copy(system.bursts, bursts, n);
                return n;
            }

            public void SetBursts(Burst[] bursts) { system.bursts = (Burst[])bursts.Clone(); }

            public void SetBursts(Burst[] bursts, int size) { system.bursts = bursts.Take(size).ToArray(); }
        }

        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system) { this.system = system; }

            public MinMaxGradient startColor { get { return system.startColor; } set { system.startColor = value.color; } }

            /// <summary>
            /// These setters keep only constantMax, so a range such as (1, 3) becomes a fixed 3;
            /// Unity keeps the whole curve.
            /// </summary>
            public MinMaxCurve startSize { get { return system.startSize; } set { system.startSize = value.constantMax; } }

            public MinMaxCurve startLifetime { get { return system.startLifetime; } set { system.startLifetime = value.constantMax; } }

            public MinMaxCurve startSpeed { get { return system.startSpeed; } set { system.startSpeed = value.constantMax; } }

            public float duration { get { return system.duration; } set { system.duration = value; } }

            public bool loop { get { return system.loop; } set { system.loop = value; } }

            public int maxParticles { get { return system.maxParticles; } set { system.maxParticles = value; } }
        }
    }

    public class ParticleSystemRenderer : Renderer
    {
        public ParticleSystemRenderMode renderMode { get; set; }

        public Mesh mesh { get; set; }
    }

    /// <summary>The legacy particle emitter: emit switches continuous emission; Emit counts particles.</summary>
    public class ParticleEmitter : Component
    {
        int emitted;

        public bool emit { get; set; }

        public bool enabled { get; set; } = true;

        public int particleCount { get { return emitted; } }

        public void Emit() { emitted++; }

        public void Emit(int count) { emitted += count; }
    }
}
