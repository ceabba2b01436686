/*
 * Merges the renderers of many cube blocks into a few combined meshes and builds small
 * point-filtered data textures that the combined materials sample. CreateChunkObject and
 * UpdateChunkMesh first gather per-block rotation, scale and mesh filters with CollectRenderInfo.
 * AtlasBuilder.CombineCubeMeshes then splits the resulting entries into batches under 65000
 * vertices, and FlushBatch gives each batch its own textures, material copies and a mesh from
 * MeshCombiner.CombineMeshes. UpdateAtlasVisibility afterwards writes alpha flags into the
 * transform and index pixel arrays and uploads them. Two maps are shared by every step and handed
 * to ChunkMeshUpdater: cube entries keyed by block position hash, and AtlasTextures keyed by the
 * combined MeshFilter's instance id.
 */
using Simulation.Hardware.Weapons;
using Svelto.DataStructures;
using UnityEngine;
using UnityEngine.Rendering;
using System.Collections.Generic;
using System;

internal sealed class ChunkMeshBuilder
{
	/// <summary>
	/// Per-block input for combining; Filters holds one entry per MeshRenderer under the block, and
	/// MaterialIndex selects the palette pair written into vertex colours.
	/// </summary>
	internal struct ChunkRenderInfo
	{
		public Quaternion Rotation;

		public Vector3 Scale;

		public byte MaterialIndex;

		public MeshFilter[] Filters;
	}

	/// <summary>
	/// Textures of one combined mesh plus their CPU pixel arrays; UpdateAtlasVisibility edits the
	/// arrays and re-uploads them, so the arrays must stay the ones the textures were built from.
	/// </summary>
	internal struct AtlasTextures
	{
		public Color32[] IndexPixels;

		public Color32[] TransformPixels;

		public Color32[] ColorPixels;

		public Texture2D ColorTexture;

		public Texture2D IndexTexture;

		public Texture2D TransformTexture;
	}

	/// <summary>
	/// One source submesh placed into a combined mesh; CombineMeshes rewrites SubMeshIndex,
	/// ColorIndex, VertexOffset and AtlasOffset to refer to the combined mesh instead of the
	/// source.
	/// </summary>
	internal sealed class CubeMeshEntry
	{
		public Mesh SourceMesh;

		public MeshFilter SourceFilter;

		public int MeshInstanceId;

		public Quaternion Rotation;

		public RendererCountdown MeshBatch;

		public int SubMeshIndex;

		public Matrix4x4 WorldMatrix;

		/// <summary>
		/// First index-texture pixel of this entry; the entry owns AtlasConstants.hrz() consecutive
		/// pixels, and dividing by that value gives its transform-texture pixel.
		/// </summary>
		public int AtlasOffset;

		public int CubeKey;

		public int VertexOffset;

		/// <summary>
		/// Before combining this is the palette entry index; after combining it is the material's
		/// pixel in the colour texture, or -1 when the shader was not recognised.
		/// </summary>
		public int ColorIndex;
	}

	internal sealed class AtlasBuilder
	{
		/// <summary>
		/// Shader names whose materials get a per-material colour pixel and are switched to the
		/// matching shader; any other shader keeps its own and gets no colour pixel.
		/// </summary>
		private static Dictionary<string, Shader> shadersByName = new Dictionary<string, Shader>
		{
			{
				"LowLODShader",
				lowLodShader
			},
			{
				"ManufacturerColour",
				manufacturerColourShader
			},
			{
				"ManufacturerColourTextured",
				manufacturerColourTexturedShader
			},
			{
				"ManufacturerColourSpecular",
				manufacturerColourSpecularShader
			}
		};

		/// <summary>
		/// Makes an uncompressed, point-filtered, clamped texture without mipmaps so each pixel
		/// reads back exactly; the returned pixel array has width times height elements, all zero,
		/// including alpha.
		/// </summary>
		public static Texture2D CreateDataTexture(int a, int b, out Color32[] c, bool g)
		{
			int width = a;
			int height = b;
			TextureFormat format = TextureFormat.ARGB32;
			Texture2D texture2D = new Texture2D(width, height, format, false);
			texture2D.filterMode = FilterMode.Point;
			texture2D.wrapMode = TextureWrapMode.Clamp;
			Texture2D result = texture2D;
			c = new Color32[a * b];
			return result;
		}

		/// <summary>
		/// Walks every block in b, turns each shared-material slot of each usable renderer into a
		/// CubeMeshEntry, and groups entries by material into batches that FlushBatch converts into
		/// one combined GameObject each.
		/// </summary>
		public static void CombineCubeMeshes(GameObject a, Dictionary<int, ChunkRenderInfo> b, Dictionary<int, List<CubeMeshEntry>> c, ColorPalette g, Dictionary<int, AtlasTextures> r, TargetType t, List<UnityEngine.Object> w)
		{
			Dictionary<Material, List<CubeMeshEntry>> dictionary = new Dictionary<Material, List<CubeMeshEntry>>();
			List<Material> list = new List<Material>();
			int num = 0;
			foreach (KeyValuePair<int, ChunkRenderInfo> item in b)
			{
				// The dictionary key is decoded back into a grid cell and converted to a world
				// position, which becomes the translation of the entry matrix.
				Byte3 value = Byte3.KeyGrid(item.Key);
				ChunkRenderInfo value2 = item.Value;
				Vector3 currentScale = GridConversion.ByteToWorldPosition(value, t);
				Quaternion rotation = value2.Rotation;
				Vector3 scale = value2.Scale;
				int num2 = 0;
				while (num2 < value2.Filters.Length)
				{
					MeshFilter meshFilter = value2.Filters[num2];
					MeshRenderer component = meshFilter.GetComponent<MeshRenderer>();
					// Renderers lacking a MeshRenderer or shared mesh are skipped and stay
					// enabled.
					if (!(component != null) || !(meshFilter.sharedMesh != null))
					{
						num2++;
						continue;
					}
					CubeInstance component2 = ObjectUtilities.FindComponentInParents<CubeInstance>(component.transform);
					// Offset of this renderer from its owning CubeInstance, rotated by the block
					// rotation, so multi-part blocks keep their layout.
					Vector3 vector = rotation * (component.transform.position - component2.transform.position);
					Material[] sharedMaterials = component.sharedMaterials;
					for (int i = 0; i < sharedMaterials.Length; i++)
					{
						CubeMeshEntry cO = new CubeMeshEntry();
						cO.WorldMatrix.SetTRS(currentScale + vector, rotation, scale);
						cO.Rotation = rotation;
						cO.SourceMesh = meshFilter.sharedMesh;
						cO.CubeKey = item.Key;
						// Clamps to the last submesh, so a mesh with one submesh but three
						// material slots yields three entries that all use submesh 0.
						cO.SubMeshIndex = Math.Min(i, cO.SourceMesh.subMeshCount - 1);
						cO.ColorIndex = value2.MaterialIndex;
						Material material = sharedMaterials[i];
						// Keeps each combined mesh below the 65535-vertex limit of 16-bit index
						// buffers.
						if (num + cO.SourceMesh.vertexCount < 65000)
						{
							if (!dictionary.TryGetValue(material, out var value3))
							{
								value3 = new List<CubeMeshEntry>();
								value3.Add(cO);
								dictionary.Add(material, value3);
								list.Add(material);
							}
							else
							{
								value3.Add(cO);
							}
							num += cO.SourceMesh.vertexCount;
							continue;
						}
						// The current batch is full: it is emitted, the grouping is reset, and i--
						// makes the loop retry the same material slot in the new, empty batch.
						FlushBatch(c, a, dictionary, list, g, r, t, w);
						dictionary.Clear();
						list.Clear();
						num = 0;
						i--;
					}
					// The source renderer is hidden once its geometry is queued, leaving the
					// combined mesh to draw it.
					component.enabled = false;
					num2++;
				}
			}
			// Emits the last, partly filled batch.
			FlushBatch(c, a, dictionary, list, g, r, t, w);
		}

		/// <summary>
		/// Fills the colour row: two pixels per palette entry (primary, secondary), then one pixel
		/// per recognised material holding its metallic colour with glossiness in alpha. Example: a
		/// four-entry palette uses pixels 0 to 7, so the first recognised material is recorded in c
		/// at 8. Every material is cloned into g in list order.
		/// </summary>
		private static void FillColorData(List<Material> a, Color32[] b, ref Dictionary<Material, int> c, out List<Material> g, ColorPalette r)
		{
			int num = 0;
			for (byte b2 = 0; b2 < r.GetCount(); b2 = (byte)(b2 + 1))
			{
				Color32 value = r[b2].GetPrimaryColor();
				int num2 = num;
				num = num2 + 1;
				b[num2] = value;
				Color32 value2 = r[b2].GetSecondaryColor();
				num2 = num;
				num = num2 + 1;
				b[num2] = value2;
			}
			g = new List<Material>();
			for (int i = 0; i < a.Count; i++)
			{
				Material material = a[i];
				string name = material.shader.name;
				if (shadersByName.TryGetValue(name, out var value3))
				{
					c.Add(material, num);
					Material material2 = new Material(material);
					material2.shader = value3;
					g.Add(material2);
					Color value4 = material.GetColor("_ColourMetallic");
					value4.a = material.GetFloat("_Glossiness");
					int num2 = num;
					num = num2 + 1;
					b[num2] = value4;
				}
				else
				{
					Material item = new Material(material);
					g.Add(item);
				}
			}
		}

		/// <summary>
		/// Sizes the index texture at 224 pixels wide with AtlasConstants.hrz() pixels per entry
		/// and returns the entry count of the batch.
		/// </summary>
		private static int CreateIndexTexture(Dictionary<Material, List<CubeMeshEntry>> a, out Color32[] b, out int c, out Texture2D g)
		{
			int num = 0;
			foreach (KeyValuePair<Material, List<CubeMeshEntry>> item in a)
			{
				num += item.Value.Count;
			}
			c = Mathf.CeilToInt((float)num * AtlasConstants.hrz() / 224f);
			// Adds the low two bits of the height to itself; for example 5 becomes 6 and 3 becomes
			// 6, while 4 stays 4.
			c += c & 3;
			g = CreateDataTexture(224, c, out b, true);
			g.SetPixels32(b);
			g.Apply();
			return num;
		}

		/// <summary>
		/// One transform pixel per entry in rows of 32; 40 entries give ceil(40/32) = 2 rows, and 2
		/// has no low bits set so it stays 2.
		/// </summary>
		private static int CreateTransformTexture(out Color32[] a, int b, out Texture2D c)
		{
			int num = Mathf.CeilToInt((float)b / 32f);
			num += num & 3;
			c = CreateDataTexture(32, num, out a, true);
			c.SetPixels32(a);
			c.Apply();
			return b;
		}

		/// <summary>
		/// Builds one combined GameObject under b for a batch: index, transform and 64x1 colour
		/// textures, material clones pointing at them, the combined mesh, and the registration of
		/// every entry back into a under its cube key. Every created object is appended to x so the
		/// caller can release it later.
		/// </summary>
		private static void FlushBatch(Dictionary<int, List<CubeMeshEntry>> a, GameObject b, Dictionary<Material, List<CubeMeshEntry>> c, List<Material> g, ColorPalette r, Dictionary<int, AtlasTextures> t, TargetType w, List<UnityEngine.Object> x)
		{
			Dictionary<Material, int> dictionary = new Dictionary<Material, int>();
			GameObject gameObject = new GameObject("CombinedMesh");
			gameObject.transform.parent = b.transform;
			int entryCount = CreateIndexTexture(c, out var b2, out var c3, out var g2);
			CreateTransformTexture(out var a2, entryCount, out var c4);
			Texture2D texture2D = CreateDataTexture(64, 1, out var c2, false);
			// Must run before CombineMeshes, which reads the material-to-pixel map filled here.
			FillColorData(g, c2, ref dictionary, out var material, r);
			texture2D.SetPixels32(c2);
			texture2D.Apply();
			foreach (Material item in material)
			{
				x.Add(item);
				if (item.HasProperty("_MetallicGlossMap"))
				{
					item.SetTexture("_MetallicGlossMap", texture2D);
				}
				item.SetTexture(ObfuscatedStrings.GetString(1517027571), g2);
				item.SetTexture(ObfuscatedStrings.GetString(1517027549), c4);
			}
			x.Add(texture2D);
			x.Add(c4);
			x.Add(g2);
			MeshFilter meshFilter = gameObject.AddComponent<MeshFilter>();
			MeshRenderer meshRenderer = gameObject.AddComponent<MeshRenderer>();
			meshRenderer.shadowCastingMode = ShadowCastingMode.On;
			meshRenderer.receiveShadows = true;
			((Component)meshRenderer).gameObject.layer = LayerMasks.WaterLayerIndex;
			// Renderer material i is drawn with submesh i, which CombineMeshes numbers in the
			// order it enumerates the batch dictionary.
			meshRenderer.sharedMaterials = material.ToArray();
			meshFilter.sharedMesh = MeshCombiner.CombineMeshes(c, dictionary, c3);
			x.Add(meshFilter.sharedMesh);
			// One countdown object is shared by every entry of this batch, seeded with the batch's
			// entry count.
			RendererCountdown value = new RendererCountdown(entryCount, meshRenderer);
			foreach (List<CubeMeshEntry> value2 in c.Values)
			{
				for (int i = 0; i < value2.Count; i++)
				{
					int instanceID = ((UnityEngine.Object)meshFilter).GetInstanceID();
					CubeMeshEntry cO = value2[i];
					cO.SourceFilter = meshFilter;
					cO.MeshInstanceId = instanceID;
					cO.MeshBatch = value;
					a[value2[i].CubeKey].Add(cO);
					// All entries of a batch share one filter, so the texture set is registered
					// only once per combined mesh.
					if (!t.ContainsKey(instanceID))
					{
						AtlasTextures value3 = default(AtlasTextures);
						value3.ColorTexture = texture2D;
						value3.TransformTexture = c4;
						value3.IndexTexture = g2;
						value3.IndexPixels = b2;
						value3.TransformPixels = a2;
						value3.ColorPixels = c2;
						t.Add(instanceID, value3);
					}
				}
			}
		}
	}

	internal sealed class MeshCombiner
	{
		private struct MeshData
		{
			public Vector3[] Vertices;

			public Vector3[] Normals;

			public Vector4[] Tangents;

			public Vector2[] Uvs;

			public Color[] Colors;
		}

		/// <summary>
		/// Static scratch maps reused on each CombineMeshes call, so that method is not reentrant.
		/// </summary>
		private static Dictionary<int, List<int>> submeshTriangles = new Dictionary<int, List<int>>();

		/// <summary>
		/// Caches the vertex arrays read from each source mesh by instance id, so a mesh shared by
		/// many blocks is read only once per call.
		/// </summary>
		private static Dictionary<int, MeshData> meshDataCache = new Dictionary<int, MeshData>();

		/// <summary>
		/// Reads a face axis from a vertex colour: the first non-zero channel among r, g and b
		/// picks the y, z or x axis, a value of exactly 1 means the positive direction and any
		/// other non-zero value the negative one. The axis is then rotated by b. All channels zero
		/// gives Vector3.one, which GetCubeFace maps to Other.
		/// </summary>
		private static Vector3 GetFaceDirection(ref Color a, ref Quaternion b)
		{
			if (a.r != 0f)
			{
				if (!(a.r == 1f))
				{
					return b * Vector3.down;
				}
				return b * Vector3.up;
			}
			if (a.g != 0f)
			{
				if (!(a.g == 1f))
				{
					return b * Vector3.back;
				}
				return b * Vector3.forward;
			}
			if (a.b != 0f)
			{
				if (!(a.b == 1f))
				{
					return b * Vector3.left;
				}
				return b * Vector3.right;
			}
			return Vector3.one;
		}

		/// <summary>
		/// Unity's Vector3 equality tolerates tiny differences, so rotated axes still match; any
		/// rotation that leaves the axis off a world axis yields Other.
		/// </summary>
		private static CubeFace GetCubeFace(Vector3 a)
		{
			if (a == Vector3.up)
			{
				return CubeFace.Up;
			}
			if (a == Vector3.down)
			{
				return CubeFace.Down;
			}
			if (a == Vector3.left)
			{
				return CubeFace.Left;
			}
			if (a == Vector3.right)
			{
				return CubeFace.Right;
			}
			if (a == Vector3.forward)
			{
				return CubeFace.Front;
			}
			if (a == Vector3.back)
			{
				return CubeFace.Back;
			}
			return CubeFace.Other;
		}

		/// <summary>
		/// Concatenates every entry of the batch into one mesh with one submesh per material.
		/// Vertices are placed with the entry's matrix, normals and tangents with its inverse
		/// transpose, uv is copied, colours carry the palette and material pixels, and uv2
		/// addresses the entry's face pixel in the index texture of height c.
		/// </summary>
		public static Mesh CombineMeshes(Dictionary<Material, List<CubeMeshEntry>> a, Dictionary<Material, int> b, int c)
		{
			int num = 0;
			int entryIndex = 0;
			meshDataCache.Clear();
			foreach (KeyValuePair<Material, List<CubeMeshEntry>> item in a)
			{
				List<CubeMeshEntry> value = item.Value;
				for (int i = 0; i < value.Count; i++)
				{
					num += value[i].SourceMesh.vertexCount;
				}
			}
			Vector3[] array = new Vector3[num];
			Vector3[] array2 = new Vector3[num];
			Vector4[] array3 = new Vector4[num];
			Vector2[] array4 = new Vector2[num];
			Vector2[] array5 = new Vector2[num];
			Color32[] array6 = new Color32[num];
			Mesh mesh = new Mesh();
			((UnityEngine.Object)mesh).name = "MultiLODChunkMesh";
			int num2 = 0;
			int num3 = 0;
			int num4 = 0;
			submeshTriangles.Clear();
			using (Dictionary<Material, List<CubeMeshEntry>>.Enumerator enumerator2 = a.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					KeyValuePair<Material, List<CubeMeshEntry>> current2 = enumerator2.Current;
					Material key = current2.Key;
					List<CubeMeshEntry> value2 = current2.Value;
					int value3 = -1;
					if (b.ContainsKey(key))
					{
						value3 = b[key];
					}
					// Each material key gets the next submesh number; num3 ends as the submesh
					// count.
					num2 = num3++;
					int num5 = 0;
					for (int j = 0; j < value2.Count; j++)
					{
						CubeMeshEntry cO = value2[j];
						if ((bool)cO.SourceMesh)
						{
							num5 += cO.SourceMesh.GetTriangles(cO.SubMeshIndex).Length;
						}
					}
					int[] array7 = new int[num5];
					int num6 = 0;
					for (int k = 0; k < value2.Count; k++)
					{
						CubeMeshEntry cO2 = value2[k];
						Mesh sourceMesh = cO2.SourceMesh;
						if (!sourceMesh)
						{
							continue;
						}
						if (!meshDataCache.TryGetValue(((UnityEngine.Object)sourceMesh).GetInstanceID(), out var value4))
						{
							value4 = default(MeshData);
							value4.Vertices = sourceMesh.vertices;
							value4.Normals = sourceMesh.normals;
							value4.Tangents = sourceMesh.tangents;
							value4.Uvs = sourceMesh.uv;
							value4.Colors = sourceMesh.colors;
							meshDataCache.Add(((UnityEngine.Object)sourceMesh).GetInstanceID(), value4);
						}
						// Normals and tangents need the inverse transpose so non-uniform scale
						// does not skew them.
						Matrix4x4 inverse = cO2.WorldMatrix;
						inverse = inverse.inverse.transpose;
						TransformPoints(value4.Vertices, array, num4, ref cO2.WorldMatrix);
						TransformNormals(value4.Normals, array2, num4, ref inverse);
						TransformTangents(value4.Tangents, array3, num4, ref inverse);
						CopyUvs(value4.Uvs, array4, num4);
						// Entries are numbered across all materials, so entry n owns index pixels
						// from n*hrz() onward.
						cO2.AtlasOffset = entryIndex * AtlasConstants.hrz();
						Color[] colors = value4.Colors;
						Color black = Color.black;
						// For colour index 3, r is 6.5/64 and g is 7.5/64, the centres of that
						// palette pair's pixels; b is the centre of the material pixel.
						// Unrecognised materials keep black.
						if (value3 >= 0)
						{
							int num7 = cO2.ColorIndex * 2;
							black = new Color(((float)num7 + 0.5f) / 64f, ((float)num7 + 1.5f) / 64f, ((float)value3 + 0.5f) / 64f, 0f);
						}
						int num8 = num4 + sourceMesh.vertexCount;
						CubeFace cubeFace = CubeFace.Other;
						for (int l = num4; l < num8; l++)
						{
							array6[l] = black;
							// If the source mesh has fewer colours than vertices, the last face
							// found is reused for the remaining vertices.
							if (colors.Length > l - num4)
							{
								cubeFace = GetCubeFace(GetFaceDirection(ref colors[l - num4], ref cO2.Rotation));
							}
							// Offset 448 with face 2 gives pixel 450, column 450 % 224 = 2 and row
							// 2, sampled at the pixel centre.
							int num9 = cO2.AtlasOffset + (int)cubeFace;
							int num10 = num9 % 224;
							int num11 = Mathf.FloorToInt((float)num9 / 224f);
							array5[l] = new Vector2(((float)num10 + 0.5f) / 224f, ((float)num11 + 0.5f) / (float)c);
						}
						// The source triangles must be read before SubMeshIndex is overwritten
						// with the combined submesh number.
						int[] triangles = sourceMesh.GetTriangles(cO2.SubMeshIndex);
						cO2.SubMeshIndex = num2;
						cO2.VertexOffset = num4;
						cO2.ColorIndex = value3;
						for (int m = 0; m < triangles.Length; m++)
						{
							// Source indices are shifted by the vertices already written, so they
							// address this entry's copy.
							array7[m + num6] = triangles[m] + num4;
						}
						num6 += triangles.Length;
						num4 += sourceMesh.vertexCount;
						entryIndex++;
					}
					if (submeshTriangles.ContainsKey(num2))
					{
						submeshTriangles[num2].AddRange(array7);
					}
					else
					{
						submeshTriangles.Add(num2, new List<int>(array7));
					}
				}
			}
			mesh.vertices = array;
			mesh.normals = array2;
			mesh.colors32 = array6;
			mesh.tangents = array3;
			mesh.uv = array4;
			mesh.uv2 = array5;
			// The submesh count must be set before SetTriangles addresses those submeshes.
			mesh.subMeshCount = num3;
			foreach (int key2 in submeshTriangles.Keys)
			{
				mesh.SetTriangles(submeshTriangles[key2], key2);
			}
			return mesh;
		}

		private static void TransformPoints(Vector3[] a, Vector3[] b, int c, ref Matrix4x4 g)
		{
			for (int i = 0; i < a.Length; i++)
			{
				b[i + c] = g.MultiplyPoint3x4(a[i]);
			}
		}

		/// <summary>
		/// Normals are renormalised because the inverse transpose of a scaled matrix changes their
		/// length.
		/// </summary>
		private static void TransformNormals(Vector3[] a, Vector3[] b, int c, ref Matrix4x4 g)
		{
			for (int i = 0; i < a.Length; i++)
			{
				b[i + c] = g.MultiplyVector(a[i]).normalized;
			}
		}

		private static void CopyUvs(Vector2[] a, Vector2[] b, int c)
		{
			Array.Copy(a, 0, b, c, a.Length);
		}

		private static void CopyColors(Color[] a, Color[] b, int c)
		{
			Array.Copy(a, 0, b, c, a.Length);
		}

		/// <summary>
		/// Only xyz is transformed; w, the bitangent sign, is kept.
		/// </summary>
		private static void TransformTangents(Vector4[] a, Vector4[] b, int c, ref Matrix4x4 g)
		{
			for (int i = 0; i < a.Length; i++)
			{
				Vector4 vector = a[i];
				Vector3 direction = new Vector3(vector.x, vector.y, vector.z);
				direction = g.MultiplyVector(direction).normalized;
				b[i + c] = new Vector4(direction.x, direction.y, direction.z, vector.w);
			}
		}
	}

	private static Shader manufacturerColourShader = Shader.Find("Constructs/ManufacturerColour");

	private static Shader manufacturerColourTexturedShader = Shader.Find("Constructs/ManufacturerColourTextured");

	private static Shader manufacturerColourSpecularShader = Shader.Find("Constructs/ManufacturerColourSpecular");

	private static Shader lowLodShader = Shader.Find("Constructs/LowLODShader");

	/// <summary>
	/// Shared across UpdateChunkMesh calls; because CollectRenderInfo uses Dictionary.Add, a block
	/// position already present throws unless ClearCaches ran first.
	/// </summary>
	private static Dictionary<int, List<CubeMeshEntry>> cubeEntries = new Dictionary<int, List<CubeMeshEntry>>();

	private static Dictionary<int, AtlasTextures> atlasTextures = new Dictionary<int, AtlasTextures>();

	/// <summary>
	/// Builds a fresh combined object for the blocks in c, parents it under b and sets every
	/// transform-pixel alpha to 255 through a false visibility flag.
	/// </summary>
	internal static GameObject CreateChunkObject(ColorPalette a, Transform b, FasterList<TransformAndHandler> c, TargetType g)
	{
		Dictionary<int, List<CubeMeshEntry>> dictionary = new Dictionary<int, List<CubeMeshEntry>>();
		Dictionary<int, ChunkRenderInfo> dictionary2 = new Dictionary<int, ChunkRenderInfo>();
		Dictionary<int, AtlasTextures> dictionary3 = new Dictionary<int, AtlasTextures>();
		CollectRenderInfo(c, dictionary2, dictionary);
		GameObject gameObject = new GameObject("Multi LOD Construct");
		// Temporary parent; AttachRenderer moves it under b with an identity local transform.
		gameObject.transform.parent = CubeLayoutRoot.GetInstance().GetRoot();
		AttachRenderer(gameObject, b, dictionary2, dictionary, a, dictionary3, g);
		UpdateAtlasVisibility(c, dictionary, dictionary3, false);
		return gameObject;
	}

	internal static void ClearCaches()
	{
		cubeEntries.Clear();
		atlasTextures.Clear();
	}

	/// <summary>
	/// Adds the blocks in g to the static maps, builds their meshes under b, and hands the maps to
	/// the updater; resources created now are placed ahead of the ones it already held.
	/// </summary>
	internal static void UpdateChunkMesh(ColorPalette a, GameObject b, ChunkMeshUpdater c, FasterList<TransformAndHandler> g, TargetType r)
	{
		Dictionary<int, ChunkRenderInfo> dictionary = new Dictionary<int, ChunkRenderInfo>();
		List<UnityEngine.Object> list = new List<UnityEngine.Object>();
		CollectRenderInfo(g, dictionary, cubeEntries);
		AtlasBuilder.CombineCubeMeshes(b, dictionary, cubeEntries, a, atlasTextures, r, list);
		c.CubeVertices = cubeEntries;
		c.CombinedMeshesData = atlasTextures;
		list.AddRange(c.ResourcesToRelease);
		c.ResourcesToRelease = list;
		// With the flag true, blocks whose loh is 0 get transform alpha 0 and all others 255.
		UpdateAtlasVisibility(g, cubeEntries, atlasTextures, true);
	}

	private static void AttachRenderer(GameObject a, Transform b, Dictionary<int, ChunkRenderInfo> c, Dictionary<int, List<CubeMeshEntry>> g, ColorPalette r, Dictionary<int, AtlasTextures> t, TargetType w)
	{
		List<UnityEngine.Object> list = new List<UnityEngine.Object>();
		// With no blocks, no meshes are built, but the updater is still attached with empty maps.
		if (c.Count > 0)
		{
			AtlasBuilder.CombineCubeMeshes(a, c, g, r, t, w, list);
		}
		a.transform.parent = b;
		a.transform.localPosition = Vector3.zero;
		a.transform.localRotation = Quaternion.identity;
		ChunkMeshUpdater chunkMeshUpdater = ((Component)b).gameObject.AddComponent<ChunkMeshUpdater>();
		chunkMeshUpdater.rendererGO = a;
		chunkMeshUpdater.CubeVertices = g;
		chunkMeshUpdater.CombinedMeshesData = t;
		chunkMeshUpdater.ResourcesToRelease = list;
	}

	/// <summary>
	/// Walks the blocks backwards and records each under its position hash; each block needs at
	/// least one MeshRenderer, since the first one supplies rotation and scale.
	/// </summary>
	private static void CollectRenderInfo(FasterList<TransformAndHandler> a, Dictionary<int, ChunkRenderInfo> b, Dictionary<int, List<CubeMeshEntry>> c)
	{
		for (int num = a.Count - 1; num >= 0; num--)
		{
			Transform transform = a[num].AnchorTransform;
			Block block = a[num].Handler;
			int hashCode = block.position.GetHashCode();
			MeshRenderer[] componentsInChildren = ((Component)transform).GetComponentsInChildren<MeshRenderer>(true);
			List<MeshFilter> list = new List<MeshFilter>();
			MeshRenderer[] array = componentsInChildren;
			foreach (MeshRenderer meshRenderer in array)
			{
				MeshFilter component = ((Component)meshRenderer).GetComponent<MeshFilter>();
				list.Add(component);
			}
			// Block orientation combined with the first renderer's local rotation.
			Quaternion rotation2 = CubeCellState.GetOrientation(block.Orientation) * ((Component)componentsInChildren[0]).transform.localRotation;
			Vector3 lossyScale = ((Component)componentsInChildren[0]).transform.lossyScale;
			c.Add(hashCode, new List<CubeMeshEntry>());
			ChunkRenderInfo value = default(ChunkRenderInfo);
			value.Rotation = rotation2;
			value.Scale = lossyScale;
			value.Filters = list.ToArray();
			value.MaterialIndex = block.RotationIndex;
			b.Add(hashCode, value);
		}
	}

	/// <summary>
	/// Writes two flags. The first loop sets the alpha of each entry's transform pixel. The second
	/// marks index pixels: for every unmarked output connection to another collected block, the
	/// face pixel nearest the rotated connection direction gets alpha 255 when
	/// IsOccludingFaceAligned holds. All texture sets are then uploaded, keeping their pixels
	/// readable for later edits.
	/// </summary>
	private static void UpdateAtlasVisibility(FasterList<TransformAndHandler> a, Dictionary<int, List<CubeMeshEntry>> b, Dictionary<int, AtlasTextures> c, bool g)
	{
		for (int i = 0; i < a.Count; i++)
		{
			Block block = a[i].Handler;
			int hashCode = block.position.GetHashCode();
			byte b2 = byte.MaxValue;
			if (g && block.loh == 0)
			{
				b2 = 0;
			}
			if (!b.TryGetValue(hashCode, out var value))
			{
				continue;
			}
			for (int num = value.Count - 1; num >= 0; num--)
			{
				CubeMeshEntry cO = value[num];
				Color32[] transformPixels = c[cO.MeshInstanceId].TransformPixels;
				// AtlasOffset divided by hrz() recovers the entry number, which is its pixel in
				// the transform texture.
				int num2 = cO.AtlasOffset / AtlasConstants.hrz();
				transformPixels[num2].a = b2;
			}
		}
		for (int j = 0; j < a.Count; j++)
		{
			Block block2 = a[j].Handler;
			GraphNode node = block2.GetGraphNode();
			int hashCode2 = block2.position.GetHashCode();
			if (!b.TryGetValue(hashCode2, out var value2))
			{
				continue;
			}
			FasterList<GraphNode> fasterList = block2.GetGraphNode().GetOutputs();
			for (int num3 = fasterList.Count - 1; num3 >= 0; num3--)
			{
				GraphNode output = fasterList[num3];
				if (output.isMarked)
				{
					continue;
				}
				Block connectedBlock = output.GetNodeData();
				if (!b.ContainsKey(connectedBlock.position.GetHashCode()))
				{
					continue;
				}
				for (int num4 = value2.Count - 1; num4 >= 0; num4--)
				{
					CubeMeshEntry cO2 = value2[num4];
					Color32[] indexPixels = c[cO2.MeshInstanceId].IndexPixels;
					Quaternion orientation = CubeCellState.GetOrientation(block2.Orientation);
					ConnectionPoint connectionPoint = node.GetConnectionPoint(output);
					Vector3 vector = orientation * connectionPoint.direction;
					int num5 = (int)CubeFaceHelper.GetNearestFace(vector);
					// The direction passed is the offset from the neighbour to this block, in grid
					// units.
					if (CubeExtensions.IsOccludingFaceAligned(connectedBlock.GetPersistentCubeData(), CubeCellState.GetOrientation(connectedBlock.Orientation), ((Int3)block2.position - (Int3)connectedBlock.position).ToVector3()))
					{
						indexPixels[cO2.AtlasOffset + num5].a = byte.MaxValue;
					}
				}
			}
		}
		// Mipmaps are not regenerated and the textures stay readable, so later calls can edit the
		// same arrays again.
		foreach (AtlasTextures value3 in c.Values)
		{
			value3.TransformTexture.SetPixels32(value3.TransformPixels);
			value3.TransformTexture.Apply(updateMipmaps: false, makeNoLongerReadable: false);
			value3.IndexTexture.SetPixels32(value3.IndexPixels);
			value3.IndexTexture.Apply(updateMipmaps: false, makeNoLongerReadable: false);
		}
	}
}
