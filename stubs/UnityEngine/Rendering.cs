// Stand-in for Unity's renderers and particles: they hold colours; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine;

public class Material
{
    private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

    public void SetColor(string name, Color value) => colors[name] = value;

    public Color GetColor(string name) => colors.GetValueOrDefault(name);
}

public class MeshRenderer : Component
{
    private Material instance;

    // Each renderer makes its own material the first time it is asked.
    public Material material => instance ??= new Material();
}

public class ParticleSystem : Component
{
    [SerializeField]
    private MinMaxGradient startColor;

    public MainModule main => new MainModule { system = this };

    public struct MainModule
    {
        internal ParticleSystem system;

        public MinMaxGradient startColor { get => system.startColor; set => system.startColor = value; }
    }

    public struct MinMaxGradient
    {
        public Color colorMin, colorMax;
    }
}
