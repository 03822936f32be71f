/*
 * Builds a FontContent.Fuente from a text description read line by line. Three header lines must
 * come first, in a fixed order: the glyph count, then minChar, then maxChar. One comma-separated
 * line follows for each glyph. A missing or misnamed header throws, and the importer names
 * FontContentProcessor as its default processor.
 */
using System;
using System.ComponentModel;
using System.IO;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using TImport = System.String;
using Microsoft.Xna.Framework.Content.Pipeline.Processors;


namespace FontContentPipelineExtension
{
    [ContentImporter(".fpr", DisplayName = "Font Importer", DefaultProcessor = "FontContentProcessor")]
    public class FontContentImporter : ContentImporter<FontContent.Fuente>
    {
        public override FontContent.Fuente Import(string filename, ContentImporterContext context)
        {
            FontContent.Fuente f = new FontContent.Fuente();
            String[] linea;
            int cantidad;
            using FileStream fs = new FileStream(filename, FileMode.Open);
            using StreamReader sr = new StreamReader(fs);

            // Each header key is checked against the expected name, so the headers Letras, minChar
            // and maxChar must appear in exactly this order.
            linea = SplitClasificado(sr.ReadLine());
            if (linea[0].Equals("Letras"))
            {
                cantidad = Convert.ToInt32(linea[1]);
            }
            else
                throw new Exception("Etiqueta letras no encontrada.");

            linea = SplitClasificado(sr.ReadLine());
            if (linea[0].Equals("minChar"))
            {
                f.minChar = Convert.ToInt32(linea[1]);
            }
            else
                throw new Exception("Etiqueta minChar no encontrada.");

            linea = SplitClasificado(sr.ReadLine());
            if (linea[0].Equals("maxChar"))
            {
                f.maxChar = Convert.ToInt32(linea[1]);
            }
            else
                throw new Exception("Etiqueta maxChar no encontrada.");

            // The array length comes from the Letras count, and the loop reads exactly that many
            // glyph lines, so any later lines are never read.
            f.letras = new FontContent.Letra[cantidad];

            for (int i = 0; i < cantidad; i++)
            {
                // Field 0 of a glyph line is skipped, and fields 1 to 4 are read as x, y, width
                // and height; a line with fewer than five fields throws.
                linea = SplitDatos(sr.ReadLine());
                int coordX = Convert.ToInt32(linea[1]);
                int coordY = Convert.ToInt32(linea[2]);
                int width = Convert.ToInt32(linea[3]);
                int height = Convert.ToInt32(linea[4]);

                f.letras[i] = new FontContent.Letra(coordX, coordY, width, height);

            }
            sr.Close();
            fs.Close();

            return f;
        }

        string[] SplitClasificado(string linea)
        {
            // Drops one character from each end before splitting, so a line such as [minChar=32]
            // becomes "minChar=32" and then {"minChar", "32"}.
            linea = linea.Substring(1, linea.Length - 2);
            return linea.Split('=');
            
        }

        string[] SplitDatos(string linea)
        {
            return linea.Split(',');

        }
    }
}
