// STAND-IN, not a shader compiler. MonoGame compiles .fx for OpenGL only through Wine and a
// Windows compiler, which this machine cannot run. This processor reads the effect's top-level
// declarations (float4x4, float4, texture), its technique and pass names, and writes an MGFX
// OpenGL effect whose generated GLSL multiplies the position by every matrix in declaration order
// and colours each pixel with the product of every texture times the sum of every float4.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using Microsoft.Xna.Framework.Content.Pipeline.Processors;

namespace EffectStandIn
{
    [ContentProcessor(DisplayName = "Effect - GLSL stand-in")]
    public class GlslEffectProcessor : ContentProcessor<EffectContent, CompiledEffectContent>
    {
        const byte VectorClass = 1, MatrixClass = 2, ObjectClass = 3, SingleType = 3, Texture2DType = 7;

        public override CompiledEffectContent Process(EffectContent input, ContentProcessorContext context)
        {
            string code = Regex.Replace(input.EffectCode, @"//.*", "");
            var declarations = Regex.Matches(code, @"^\s*(float4x4|float4|texture)\s+(\w+)\s*;", RegexOptions.Multiline)
                .Select(m => (type: m.Groups[1].Value, name: m.Groups[2].Value)).ToList();
            // Only the first technique and the first pass found are kept, whereas MonoGame's
            // effect processor compiles every technique and pass the effect declares.
            string technique = Regex.Match(code, @"technique\s+(\w+)").Groups[1].Value;
            string pass = Regex.Match(code, @"pass\s+(\w+)").Groups[1].Value;

            var matrices = Indices(declarations, "float4x4");
            var colors = Indices(declarations, "float4");
            var textures = Indices(declarations, "texture");
            // One constant buffer per numeric parameter, named after it.
            var buffers = declarations.Select((d, i) => (d, i)).Where(p => p.d.type != "texture").Select(p => p.i).ToList();

            var vertex = new StringBuilder();
            foreach (int m in matrices) vertex.AppendLine($"uniform vec4 {declarations[m].name}[4];");
            vertex.AppendLine("uniform vec4 posFixup;\nattribute vec4 vs_v0;\nattribute vec4 vs_v1;\nvarying vec4 vTexCoord0;");
            vertex.AppendLine("void main()\n{\n    vec4 p = vs_v0;");
            foreach (int m in matrices)
            {
                string n = declarations[m].name;
                vertex.AppendLine($"    p = vec4(dot(p, {n}[0]), dot(p, {n}[1]), dot(p, {n}[2]), dot(p, {n}[3]));");
            }
            vertex.AppendLine("    gl_Position = p;\n    vTexCoord0 = vs_v1;");
            vertex.AppendLine("    gl_Position.y = gl_Position.y * posFixup.y;\n    gl_Position.xy += posFixup.zw * gl_Position.ww;");
            vertex.AppendLine("    gl_Position.z = gl_Position.z * 2.0 - gl_Position.w;\n}");

            var pixel = new StringBuilder();
            foreach (int c in colors) pixel.AppendLine($"uniform vec4 {declarations[c].name}[1];");
            for (int t = 0; t < textures.Count; t++) pixel.AppendLine($"uniform sampler2D ps_s{t};");
            pixel.AppendLine("varying vec4 vTexCoord0;\nvoid main()\n{\n    vec4 c = vec4(1.0);");
            for (int t = 0; t < textures.Count; t++) pixel.AppendLine($"    c *= texture2D(ps_s{t}, vTexCoord0.xy);");
            if (colors.Count > 0)
                pixel.AppendLine("    c *= " + string.Join(" + ", colors.Select(c => declarations[c].name + "[0]")) + ";");
            pixel.AppendLine("    gl_FragColor = clamp(c, 0.0, 1.0);\n}");

            var body = new MemoryStream();
            using (var w = new BinaryWriter(body))
            {
                w.Write(buffers.Count);
                foreach (int b in buffers)
                {
                    w.Write(declarations[b].name);
                    w.Write((short)(declarations[b].type == "float4x4" ? 64 : 16));
                    w.Write(1);
                    w.Write(b);
                    w.Write((ushort)0);
                }

                w.Write(2);
                WriteShader(w, true, vertex.ToString(), new List<int>(), matrices.Select(m => buffers.IndexOf(m)));
                WriteShader(w, false, pixel.ToString(), textures, colors.Select(c => buffers.IndexOf(c)));

                w.Write(declarations.Count);
                foreach (var d in declarations)
                {
                    bool matrix = d.type == "float4x4", texture = d.type == "texture";
                    w.Write(texture ? ObjectClass : matrix ? MatrixClass : VectorClass);
                    w.Write(texture ? Texture2DType : SingleType);
                    w.Write(d.name);
                    w.Write("");
                    w.Write(0);
                    w.Write((byte)(texture ? 0 : matrix ? 4 : 1));
                    w.Write((byte)(texture ? 0 : 4));
                    w.Write(0);
                    w.Write(0);
                    for (int v = 0; v < (texture ? 0 : matrix ? 16 : 4); v++)
                        w.Write(0f);
                }

                w.Write(1);
                w.Write(technique);
                w.Write(0);
                w.Write(1);
                w.Write(pass);
                w.Write(0);
                w.Write(0);
                w.Write(1);
                // These three flags say the pass sets no blend, depth-stencil or rasterizer state,
                // so states written in the pass are dropped; MonoGame's processor keeps them in
                // the compiled effect.
                w.Write(false);
                w.Write(false);
                w.Write(false);
            }
            byte[] bodyBytes = body.ToArray();

            var effect = new MemoryStream();
            using (var w = new BinaryWriter(effect))
            {
                w.Write("MGFX".ToCharArray());
                w.Write((byte)11);
                w.Write((byte)0);
                w.Write(System.BitConverter.ToInt32(SHA256.HashData(bodyBytes), 0));
                w.Write(bodyBytes);
                w.Write("MGFX".ToCharArray());
            }
            return new CompiledEffectContent(effect.ToArray());
        }

        static List<int> Indices(List<(string type, string name)> declarations, string type)
        {
            return Enumerable.Range(0, declarations.Count).Where(i => declarations[i].type == type).ToList();
        }

        static void WriteShader(BinaryWriter w, bool isVertex, string glsl, List<int> textures, IEnumerable<int> buffers)
        {
            w.Write(isVertex);
            w.Write("");
            w.Write("main");
            byte[] text = Encoding.ASCII.GetBytes(glsl);
            w.Write(text.Length);
            w.Write(text);

            w.Write((byte)textures.Count);
            for (int t = 0; t < textures.Count; t++)
            {
                w.Write((byte)0);
                w.Write((byte)t);
                w.Write((byte)t);
                w.Write(false);
                w.Write("ps_s" + t);
                w.Write((byte)textures[t]);
            }

            var list = buffers.ToList();
            w.Write((byte)list.Count);
            foreach (int b in list) w.Write((byte)b);

            w.Write((byte)(isVertex ? 2 : 0));
            if (isVertex)
            {
                w.Write("vs_v0");
                w.Write((byte)0);
                w.Write((byte)0);
                w.Write((short)0);
                w.Write("vs_v1");
                w.Write((byte)2);
                w.Write((byte)0);
                w.Write((short)1);
            }
        }
    }
}
