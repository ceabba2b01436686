/// <summary>
/// Recolors a game object for its team: renderer materials whose shader name has an entry in
/// ShaderThemes are replaced by copies tinted with the ally or enemy color, and particle systems
/// get a red or blue start color. Tinted copies are cached per colorizer, separately for allies and
/// enemies, by the source material's instance id, so each source material is copied at most once
/// per side. Materials with other shaders are left as they are.
/// </summary>
internal sealed class TeamColorizer {

 /// <summary>
 /// Fixed palette built in the static constructor; colors given with three components have alpha 1.
 /// </summary>
 private static readonly UnityEngine.Color DarkBlue;

 private static readonly UnityEngine.Color Blue;

 private static readonly UnityEngine.Color DarkRed;

 private static readonly UnityEngine.Color TransparentBlue;

 private static readonly UnityEngine.Color TransparentRed;

 private static readonly UnityEngine.Color SemiTransparentBlue;

 private static readonly UnityEngine.Color SemiTransparentRed;

 private static readonly UnityEngine.Color LightBlue;

 private static readonly UnityEngine.Color LightRed;

 private static readonly UnityEngine.Color BrightBlue;

 private static readonly UnityEngine.Color BrightRed;

 private static readonly UnityEngine.Color DeepBlue;

 private static readonly UnityEngine.Color Red;

 private static readonly UnityEngine.Color ParticleRed;

 private static readonly UnityEngine.Color ParticleBlue;

 /// <summary>
 /// Maps a shader name to the property to tint, the ally and enemy colors and, for some entries, a
 /// flag that also sets a second color property.
 /// </summary>
 private static readonly System.Collections.Generic.Dictionary<string, ColorTheme> ShaderThemes;

 /// <summary>
 /// Tinted copies keyed by the instance id of the material they were made from, one cache per side
 /// so the same source can have both versions.
 /// </summary>
 private System.Collections.Generic.Dictionary<int, UnityEngine.Material> _allyMaterials = new System.Collections.Generic.Dictionary<int, UnityEngine.Material>();

 private System.Collections.Generic.Dictionary<int, UnityEngine.Material> _enemyMaterials = new System.Collections.Generic.Dictionary<int, UnityEngine.Material>();

 public TeamColorizer() {
 }

 /// <summary>
 /// Several shader names share the same property label and color pair; the table is filled once,
 /// before any instance is used.
 /// </summary>
 static TeamColorizer() {
  TeamColorizer.DarkBlue = new UnityEngine.Color(0f, 0.29f, 1f);
  TeamColorizer.Blue = new UnityEngine.Color(0f, 0.431f, 1f);
  TeamColorizer.DarkRed = new UnityEngine.Color(0.7f, 0f, 0f);
  TeamColorizer.TransparentBlue = new UnityEngine.Color(0f, 0.431f, 1f, 0.274f);
  TeamColorizer.TransparentRed = new UnityEngine.Color(1f, 0f, 0f, 0.274f);
  TeamColorizer.SemiTransparentBlue = new UnityEngine.Color(0f, 0.376f, 1f, 0.49f);
  TeamColorizer.SemiTransparentRed = new UnityEngine.Color(0.506f, 0f, 0f, 0.435f);
  TeamColorizer.LightBlue = new UnityEngine.Color(0.45f, 0.75f, 0.905f, 1f);
  TeamColorizer.LightRed = new UnityEngine.Color(0.875f, 0.27f, 0.27f, 1f);
  TeamColorizer.BrightBlue = new UnityEngine.Color(0f, 0.39f, 1f, 1f);
  TeamColorizer.BrightRed = new UnityEngine.Color(0.86f, 0.057f, 0.057f, 1f);
  TeamColorizer.DeepBlue = new UnityEngine.Color(0f, 0.38f, 0.99f, 1f);
  TeamColorizer.Red = new UnityEngine.Color(1f, 0f, 0f, 1f);
  TeamColorizer.ParticleRed = new UnityEngine.Color(1f, 0.01f, 0.05f);
  TeamColorizer.ParticleBlue = new UnityEngine.Color(0f, 0.431f, 1f);
  System.Collections.Generic.Dictionary<string, ColorTheme> themes = new System.Collections.Generic.Dictionary<string, ColorTheme>();
  themes.Add(ObfuscatedStrings.GetString(1517028686), new ColorTheme(ObfuscatedStrings.GetString(1517028630), TeamColorizer.Blue, TeamColorizer.DarkRed, true));
  themes.Add(ObfuscatedStrings.GetString(1517028613), new ColorTheme(ObfuscatedStrings.GetString(1517028570), TeamColorizer.Blue, TeamColorizer.DarkRed));
  themes.Add(ObfuscatedStrings.GetString(1517028555), new ColorTheme(ObfuscatedStrings.GetString(1517028570), TeamColorizer.DarkBlue, TeamColorizer.DarkRed));
  themes.Add(ObfuscatedStrings.GetString(1517028513), new ColorTheme(ObfuscatedStrings.GetString(1517028630), TeamColorizer.Blue, TeamColorizer.DarkRed, true));
  themes.Add(ObfuscatedStrings.GetString(1517028452), new ColorTheme(ObfuscatedStrings.GetString(1517028630), TeamColorizer.Blue, TeamColorizer.DarkRed, true));
  themes.Add(ObfuscatedStrings.GetString(1517028423), new ColorTheme(ObfuscatedStrings.GetString(1517028630), TeamColorizer.DeepBlue, TeamColorizer.Red, true));
  themes.Add(ObfuscatedStrings.GetString(1517028374), new ColorTheme(ObfuscatedStrings.GetString(1517029356), TeamColorizer.LightBlue, TeamColorizer.LightRed));
  themes.Add(ObfuscatedStrings.GetString(1517029342), new ColorTheme(ObfuscatedStrings.GetString(1517066059), TeamColorizer.TransparentBlue, TeamColorizer.TransparentRed));
  themes.Add(ObfuscatedStrings.GetString(1517029296), new ColorTheme(ObfuscatedStrings.GetString(1517066059), TeamColorizer.TransparentBlue, TeamColorizer.TransparentRed));
  themes.Add(ObfuscatedStrings.GetString(1517029258), new ColorTheme(ObfuscatedStrings.GetString(1517066059), TeamColorizer.SemiTransparentBlue, TeamColorizer.SemiTransparentRed));
  themes.Add(ObfuscatedStrings.GetString(1517029211), new ColorTheme(ObfuscatedStrings.GetString(1517066059), TeamColorizer.BrightBlue, TeamColorizer.BrightRed));
  themes.Add(ObfuscatedStrings.GetString(1517029161), new ColorTheme(ObfuscatedStrings.GetString(1517028630), TeamColorizer.DeepBlue, TeamColorizer.Red));
  themes.Add(ObfuscatedStrings.GetString(1517029121), new ColorTheme(ObfuscatedStrings.GetString(1517028630), TeamColorizer.Blue, TeamColorizer.DarkRed));
  themes.Add(ObfuscatedStrings.GetString(1517029064), new ColorTheme(ObfuscatedStrings.GetString(1517066059), TeamColorizer.Blue, TeamColorizer.DarkRed));
  themes.Add(ObfuscatedStrings.GetString(1517029016), new ColorTheme(ObfuscatedStrings.GetString(1517028630), TeamColorizer.Blue, TeamColorizer.DarkRed));
  themes.Add(ObfuscatedStrings.GetString(1517028972), new ColorTheme(ObfuscatedStrings.GetString(1517028630), TeamColorizer.Blue, TeamColorizer.DarkRed));
  themes.Add(ObfuscatedStrings.GetString(1517028909), new ColorTheme(ObfuscatedStrings.GetString(1517028570), TeamColorizer.Blue, TeamColorizer.DarkRed));
  TeamColorizer.ShaderThemes = themes;
 }

 public void ApplyHighlight(bool isEnemy, UnityEngine.GameObject target) {
  // The true argument includes inactive children, so hidden parts are recolored too and show the
  // team color once enabled.
  UnityEngine.MeshRenderer[] meshRenderers = target.GetComponentsInChildren<UnityEngine.MeshRenderer>(true);
  UnityEngine.SkinnedMeshRenderer[] skinnedRenderers = target.GetComponentsInChildren<UnityEngine.SkinnedMeshRenderer>(true);
  this.ApplyMaterials(isEnemy, meshRenderers);
  this.ApplyMaterials(isEnemy, skinnedRenderers);
  UnityEngine.ParticleSystem[] particleSystems = target.GetComponentsInChildren<UnityEngine.ParticleSystem>(true);
  for (int i = 0; i < particleSystems.Length; i++) {
   // Particle systems with this tag keep their own color; all others take the particle red for
   // enemies or blue for allies.
   if (!particleSystems[i].CompareTag(ObfuscatedStrings.GetString(1517028875))) {
    UnityEngine.ParticleSystem particleSystem = particleSystems[i];
    UnityEngine.Color color;
    if (isEnemy) {
     color = TeamColorizer.ParticleRed;
    } else {
     color = TeamColorizer.ParticleBlue;
    }
    particleSystem.startColor = color;
   }
  }
 }

 /// <summary>
 /// Null renderers, null materials and materials without a shader are skipped.
 /// </summary>
 private void ApplyMaterials(bool isEnemy, UnityEngine.Renderer[] renderers) {
  for (int i = 0; i < renderers.Length; i++) {
   if (renderers[i] == null) {
    continue;
   }
   int j;
   UnityEngine.Material material;
   // sharedMaterials returns a copy of the array, so slots are edited here and the whole array is
   // assigned back at the end; without that assignment nothing would change.
   UnityEngine.Material[] materials = renderers[i].sharedMaterials;
   for (j = 0; j < materials.Length; j++) {
    material = materials[j];
    if (material == null) {
     continue;
    }
    if (material.shader == null) {
     continue;
    }
    System.Collections.Generic.Dictionary<int, UnityEngine.Material> selectedCache;
    if (isEnemy) {
     selectedCache = this._enemyMaterials;
    } else {
     selectedCache = this._allyMaterials;
    }
    ColorTheme theme;
    UnityEngine.Material tinted;
    System.Collections.Generic.Dictionary<int, UnityEngine.Material> cache = selectedCache;
    string shaderName;
    UnityEngine.Color color;
    UnityEngine.Material cached;
    // A cache hit reuses the stored copy; a miss with a themed shader creates and caches a new
    // one, and a miss with an unthemed shader leaves the slot untouched and caches nothing, so it
    // is looked up again next time.
    if (!cache.TryGetValue(material.GetInstanceID(), out cached)) {
     shaderName = material.shader.name;
     if (TeamColorizer.ShaderThemes.TryGetValue(shaderName, out theme)) {
      // new Material copies the shader and property values, so the tint affects only this copy and
      // not other users of the source material.
      tinted = new UnityEngine.Material(material);
      UnityEngine.Color selectedColor;
      // Enemies take the theme's secondary color, allies its primary, written into the property
      // named by the theme's label.
      if (isEnemy) {
       selectedColor = theme.SecondaryColor;
      } else {
       selectedColor = theme.PrimaryColor;
      }
      color = selectedColor;
      tinted.SetColor(theme.Label, color);
      // Bold themes also set a second color property to the theme's shadow color.
      if (theme.IsBold) {
       tinted.SetColor(ObfuscatedStrings.GetString(1517029868), theme.ShadowColor);
      }
      materials[j] = tinted;
      cache.Add(material.GetInstanceID(), tinted);
     }
    } else {
     materials[j] = cached;
    }
   }
   // Assigning back applies the substituted copies; untouched slots keep their original materials.
   renderers[i].sharedMaterials = materials;
  }
 }
}
