/*
 * Loads small model files through the managed Assimp wrapper the same way the scene handler does,
 * then checks the managed data it returns. Each test writes its inputs into its own temp
 * directory, whose name holds a non-ASCII character. The inputs are an OBJ with its MTL and PNG,
 * or one self-contained skinned and animated glTF. Every load reports progress into one shared
 * list. One test also loads a model and its animations on two threads at once, and the other
 * checks that failed loads leave nothing for a later good load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Assimp;
using Assimp.Managed;
using Xunit;

namespace AssimpTests
{
    using Model = Assimp.Model;
    using Node = Assimp.Managed.Node;

    // In the sessions' collection: the native loader's state is shared, so these loads don't run beside a session's imports.
    [Collection("Host")]
    public class AssimpLoadTests : IDisposable
    {
        /// <summary>
        /// These bytes are written both as the OBJ's texture file and as the glTF's embedded image,
        /// and loaded textures are compared against this exact array.
        /// </summary>
        static readonly byte[] Png = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own directory. It is
        /// created in the constructor and deleted, with all its files, in Dispose.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "assimp-test-é-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// ReceiveProgress fills this list under a lock, because the glTF model load and animation
        /// load call back from two threads at once.
        /// </summary>
        readonly List<float> progress = new List<float>();

        public AssimpLoadTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        void ReceiveProgress(float value)
        {
            lock (progress)
            {
                progress.Add(value);
            }
        }

        // As ModelSceneHandler.LoadModel does it.
        Model LoadModel(string path, out int result)
        {
            Model model = new Model();
            model.SetModelLoaderParams(path, new ProgressDelegate(ReceiveProgress), false, ModelSceneHandler.PFLAGS);
            // The tests treat a result of 1 as success and anything else as failure. The Model is
            // returned either way so its fields can be checked, and the caller disposes it.
            result = model.LoadModel();
            return model;
        }

        // As ModelSceneHandler.LoadAnimation does it.
        Animations LoadAnimations(string path)
        {
            Animations animations = new Animations();
            animations.SetLoadAnimationParams(path, new ProgressDelegate(ReceiveProgress), false, ModelSceneHandler.PFLAGS);
            // The return value is ignored, and callers judge the load by mNumAnimations.
            animations.LoadAnimations();
            return animations;
        }

        string WriteObj()
        {
            // The MTL names the texture by its bare file name, so the texture must sit beside the
            // MTL and the OBJ.
            File.WriteAllBytes(Path.Combine(dir, "tex.png"), Png);
            File.WriteAllText(Path.Combine(dir, "quad.mtl"), "newmtl Red\nKd 1 0 0\nmap_Kd tex.png\n");
            // Writes one object, Quad, with four corners that each have UVs, joined as a single
            // four-sided face with material Red. The test expects it back as two triangles, which
            // is 6 indices.
            File.WriteAllText(Path.Combine(dir, "quad.obj"),
                "mtllib quad.mtl\no Quad\nv 0 0 0\nv 1 0 0\nv 1 1 0\nv 0 1 0\nvt 0 0\nvt 1 0\nvt 1 1\nvt 0 1\n" +
                "usemtl Red\nf 1/1 2/2 3/3 4/4\n");
            return Path.Combine(dir, "quad.obj");
        }

        // A triangle skinned to two joints (Hip, Spine) and one animation rotating Spine 90 degrees
        // about z in one second; the buffer is embedded as base64.
        string WriteGltf()
        {
            var data = new MemoryStream();
            var w = new BinaryWriter(data);
            var views = new List<(int offset, int length)>();
            // Appends one block to the buffer and records its offset and length. The order of the
            // View calls sets bufferView indices 0 to 6, and the accessors in the JSON refer to
            // those indices.
            void View(Action write)
            {
                int start = (int)data.Length;
                write();
                views.Add((start, (int)data.Length - start));
            }
            // View 0 holds the positions (0,0,0), (1,0,0) and (0,1,0).
            View(() => { foreach (float f in new float[] { 0, 0, 0, 1, 0, 0, 0, 1, 0 }) w.Write(f); });
            // View 1 holds four joint indices per vertex as unsigned bytes: vertex 0 uses joint 0
            // (Hip), vertex 1 uses joints 0 and 1, and vertex 2 uses joint 1 (Spine).
            View(() => w.Write(new byte[] { 0, 0, 0, 0, 0, 1, 0, 0, 1, 0, 0, 0 }));
            // View 2 holds the matching weights: vertex 0 is all Hip, vertex 1 is half Hip and
            // half Spine, and vertex 2 is all Spine. Spine therefore gets the weights 0.5 and 1.
            View(() => { foreach (float f in new float[] { 1, 0, 0, 0, .5f, .5f, 0, 0, 1, 0, 0, 0 }) w.Write(f); });
            // View 3 holds two column-major 4x4 inverse bind matrices. i % 5 == 0 puts 1 on the
            // diagonal (elements 0, 5, 10 and 15), and element 13 of the second matrix is -1, a y
            // translation that undoes Spine's (0,1,0).
            View(() =>
            {
                for (int m = 0; m < 2; m++)
                    for (int i = 0; i < 16; i++)
                        w.Write(i % 5 == 0 ? 1f : (m == 1 && i == 13 ? -1f : 0f));
            });
            View(() => { w.Write(0f); w.Write(1f); });
            // View 5 holds quaternions in x, y, z, w order: the identity, then a 90-degree turn
            // about z.
            View(() => { foreach (float f in new float[] { 0, 0, 0, 1, 0, 0, 0.70710678f, 0.70710678f }) w.Write(f); });
            View(() => { w.Write((ushort)0); w.Write((ushort)1); w.Write((ushort)2); });
            w.Flush();
            string bufferViews = string.Join(",", views.Select(v => $"{{\"buffer\":0,\"byteOffset\":{v.offset},\"byteLength\":{v.length}}}"));
            // Root has two children: Hip, whose child is Spine, and Body, which holds the mesh and
            // the skin. In glTF, componentType 5126 is float, 5121 is unsigned byte and 5123 is
            // unsigned short.
            string json = "{\"asset\":{\"version\":\"2.0\"},\"scene\":0,\"scenes\":[{\"nodes\":[0]}]," +
                "\"nodes\":[{\"name\":\"Root\",\"children\":[1,3]},{\"name\":\"Hip\",\"children\":[2]}," +
                "{\"name\":\"Spine\",\"translation\":[0,1,0]},{\"name\":\"Body\",\"mesh\":0,\"skin\":0}]," +
                "\"skins\":[{\"joints\":[1,2],\"inverseBindMatrices\":3}]," +
                "\"meshes\":[{\"name\":\"Tri\",\"primitives\":[{\"attributes\":{\"POSITION\":0,\"JOINTS_0\":1,\"WEIGHTS_0\":2},\"indices\":6,\"material\":0}]}]," +
                "\"materials\":[{\"name\":\"Skin\",\"pbrMetallicRoughness\":{\"baseColorFactor\":[0,0.5,1,1],\"metallicFactor\":0.25,\"baseColorTexture\":{\"index\":0}},\"alphaMode\":\"MASK\",\"alphaCutoff\":0.3}]," +
                $"\"textures\":[{{\"source\":0}}],\"images\":[{{\"uri\":\"data:image/png;base64,{Convert.ToBase64String(Png)}\"}}]," +
                "\"animations\":[{\"name\":\"Bend\",\"samplers\":[{\"input\":4,\"output\":5,\"interpolation\":\"LINEAR\"}],\"channels\":[{\"sampler\":0,\"target\":{\"node\":2,\"path\":\"rotation\"}}]}]," +
                "\"accessors\":[{\"bufferView\":0,\"componentType\":5126,\"count\":3,\"type\":\"VEC3\",\"min\":[0,0,0],\"max\":[1,1,0]}," +
                "{\"bufferView\":1,\"componentType\":5121,\"count\":3,\"type\":\"VEC4\"},{\"bufferView\":2,\"componentType\":5126,\"count\":3,\"type\":\"VEC4\"}," +
                "{\"bufferView\":3,\"componentType\":5126,\"count\":2,\"type\":\"MAT4\"},{\"bufferView\":4,\"componentType\":5126,\"count\":2,\"type\":\"SCALAR\",\"min\":[0],\"max\":[1]}," +
                "{\"bufferView\":5,\"componentType\":5126,\"count\":2,\"type\":\"VEC4\"},{\"bufferView\":6,\"componentType\":5123,\"count\":3,\"type\":\"SCALAR\"}]," +
                $"\"bufferViews\":[{bufferViews}],\"buffers\":[{{\"byteLength\":{data.Length},\"uri\":\"data:application/octet-stream;base64,{Convert.ToBase64String(data.ToArray())}\"}}]}}";
            File.WriteAllText(Path.Combine(dir, "skin.gltf"), json);
            return Path.Combine(dir, "skin.gltf");
        }

        // Load a model file into managed data (an OBJ with its texture, a skinned animated glTF).
        [Fact]
        public void LoadsObjWithTextureAndSkinnedAnimatedGltf()
        {
            using (Model obj = LoadModel(WriteObj(), out int result))
            {
                Assert.Equal(1, result);
                Assert.Equal("Quad", obj.rootNode.children.Single().name);
                Mesh quad = obj.meshes[obj.rootNode.children[0].meshIndices.Single()];
                Assert.Equal(4, quad.vertices.Length);
                Assert.Equal(6, quad.indices.Length);
                Assert.Equal(4u, obj.numVertices);
                // The texture comes from a separate file, so nothing counts as embedded, yet the
                // loader still reads its bytes into the Texture.
                Assert.False(obj.hasEmbeddedTextures);
                Material red = obj.materials[quad.materialIndex];
                Assert.Equal("Red", red.name);
                Assert.Equal((1f, 0f, 0f), (red.diffuse.x, red.diffuse.y, red.diffuse.z));
                Texture texture = red.textures.Single();
                Assert.Equal(TextureType.DIFFUSE, texture.type);
                Assert.Equal(Png, texture.bytes);
                // Only this load has reported so far, so the list runs from 0 to 3 and passes
                // through 2.
                Assert.Equal((0f, 3f), (progress.First(), progress.Last()));
                Assert.Contains(2f, progress);
            }

            string gltf = WriteGltf();
            Model model = null;
            Animations animations = null;
            int gltfResult = 0;
            // ModelSceneHandler loads the model and its animations on two threads at once.
            var modelThread = new Thread(() => model = LoadModel(gltf, out gltfResult));
            var animationThread = new Thread(() => animations = LoadAnimations(gltf));
            modelThread.Start();
            animationThread.Start();
            modelThread.Join();
            animationThread.Join();
            using (model)
            using (animations)
            {
                Assert.Equal(1, gltfResult);
                Assert.True(model.hasAnimations);
                Assert.Equal("Root", model.rootNode.name);
                // Root's children keep the glTF order, Hip then Body, so index 0 is Hip and its
                // only child is Spine. b4 is Spine's y translation of 1.
                Node spine = model.rootNode.children[0].children[0];
                Assert.Equal(("Hip", "Spine"), (model.rootNode.children[0].name, spine.name));
                Assert.True(spine.isBone);
                Assert.Equal("Hip/Spine", spine.relativePath);
                Assert.Equal(1f, spine.localTransform.b4, 4);

                Mesh tri = model.meshes.Single();
                Assert.Equal((3, 3), (tri.vertices.Length, tri.indices.Length));
                Assert.Equal(new[] { "Hip", "Spine" }, tri.meshBones.Select(b => b.mName).OrderBy(n => n));
                MeshBone spineBone = tri.meshBones.Single(b => b.mName == "Spine");
                // The offset matrix is the inverse bind matrix, so its -1 at column-major element
                // 13 appears as b4.
                Assert.Equal(-1f, spineBone.mOffsetMatrix.b4, 4);
                Assert.Equal(new[] { 0.5f, 1f }, spineBone.mWeights.Select(v => v.mWeight).OrderBy(v => v));
                // boneIds index into tri.meshBones, whose order need not follow the skin's joints,
                // so Spine's index is looked up rather than assumed.
                int spineIndex = Array.IndexOf(tri.meshBones, spineBone);
                // Vertex (1,0,0) is the half-Hip, half-Spine vertex. Its two weights sum to 1, and
                // one of its two bone ids is Spine.
                Vertex middle = tri.vertices.Single(v => v.Position.x == 1f);
                Assert.Equal(1f, middle.boneWeights.x + middle.boneWeights.y, 4);
                Assert.Contains(spineIndex, new[] { (int)middle.boneIds.x, (int)middle.boneIds.y });
                Vertex top = tri.vertices.Single(v => v.Position.y == 1f);
                Assert.Equal((spineIndex, 1f), ((int)top.boneIds.x, top.boneWeights.x));

                Material skin = model.materials[tri.materialIndex];
                Assert.Equal(("MASK", 0.3f, 0.25f), (skin.gltfAlphaMode, skin.gltfAlphaCutoff, skin.metallicFactor));
                Assert.Equal(0.5f, skin.diffuse.y, 4);
                // The image is a data URI, so the model counts as having embedded textures, and
                // they decode to the same bytes as Png.
                Assert.True(model.hasEmbeddedTextures);
                Assert.Equal(Png, skin.textures.First(t => t.type == TextureType.DIFFUSE).bytes);

                Assert.Equal(1u, animations.mNumAnimations);
                Assimp.Animation bend = animations.GetAnimation(0);
                Assimp.Animation.Channel channel = bend.mChannels.Single(c => c.mNodeName == "Spine");
                // glTF keys come in milliseconds: ticks, with 1000 ticks a second.
                Assert.Equal((1000f, 1000f), (bend.mTicksPerSecond, bend.mDuration));
                Assert.Equal(new[] { 0f, 1000f }, channel.mRotationKeys.Select(k => (float)Math.Round(k.mTime, 4)));
                Matrix end = channel.mRotationKeys[1].mRotationMatrix;
                // The last key as a matrix: a1 = cos 90 = 0, a2 = -sin 90 = -1, b1 = sin 90 = 1
                // and b2 = 0.
                Assert.Equal((0f, -1f, 1f, 0f), ((float)Math.Round(end.a1, 4), (float)Math.Round(end.a2, 4), (float)Math.Round(end.b1, 4), (float)Math.Round(end.b2, 4)));
            }
        }

        // A missing, broken or meshless file fails, and leaves nothing behind for the next load.
        [Fact]
        public void FailedLoadLeavesNoStateForTheNextLoad()
        {
            File.WriteAllText(Path.Combine(dir, "broken.gltf"), "{ not json");
            // An OBJ reader takes anything; a scene without meshes is no model.
            File.WriteAllText(Path.Combine(dir, "garbage.obj"), "garbage\n");
            // Covers three failures: a path with no file, a glTF whose JSON won't parse, and an
            // OBJ with no geometry.
            foreach (string bad in new[] { Path.Combine(dir, "missing.obj"), Path.Combine(dir, "broken.gltf"), Path.Combine(dir, "garbage.obj") })
            {
                using (Model failed = LoadModel(bad, out int result))
                {
                    Assert.NotEqual(1, result);
                    Assert.Null(failed.meshes);
                }
                using (Animations none = LoadAnimations(bad))
                {
                    Assert.Equal(0u, none.mNumAnimations);
                }
            }

            // This good OBJ must give the same counts and names as in the first test, even after
            // every failed load.
            using (Model good = LoadModel(WriteObj(), out int goodResult))
            {
                Assert.Equal(1, goodResult);
                Assert.Equal(4u, good.numVertices);
                Assert.Equal("Quad", good.rootNode.children.Single().name);
            }
        }
    }
}
