/*
 * FontContentProcessor passes the imported Fuente through unchanged. FontContentTypeWriter then
 * serializes it as the glyph count, minChar and maxChar, followed by four values per glyph. The
 * reader named in GetRuntimeReader has to read the values back in this same order.
 */
using Microsoft.Xna.Framework.Content.Pipeline;
using TImport = FontContent.Fuente;
using TOutput = FontContent.Fuente;
using Microsoft.Xna.Framework.Content.Pipeline.Processors;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;
namespace FontContentPipelineExtension
{
    [ContentProcessor(DisplayName = "ContentPipelineExtension.FontContentProcessor")]
    public class FontContentProcessor : ContentProcessor<TImport, TOutput>
    {
        public override TOutput Process(TImport input, ContentProcessorContext context)
        {
            return input;
        }
    }

    [ContentTypeWriter]
    public class FontContentTypeWriter : ContentTypeWriter<FontContent.Fuente>
    {
        protected override void Write(ContentWriter output, FontContent.Fuente value)
        {
            // The count goes first so the reader knows how many four-value glyph records follow;
            // for example, 95 glyphs give 3 header values plus 380 glyph values.
            output.Write(value.letras.Length);
            output.Write(value.minChar);
            output.Write(value.maxChar);
            foreach (var letra in value.letras)
            {
                output.Write(letra.x);
                output.Write(letra.y);
                output.Write(letra.w);
                output.Write(letra.h);
            }
        }

        public override string GetRuntimeType(TargetPlatform targetPlatform)
        {
            // The build-time Fuente type is also the type the content loads into at runtime.
            return typeof(FontContent.Fuente).AssemblyQualifiedName;
        }

        public override string GetRuntimeReader(TargetPlatform targetPlatform)
        {
            return typeof(FontContent.FontContentTypeReader).AssemblyQualifiedName;
        }
    }
}
