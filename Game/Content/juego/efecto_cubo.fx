float4x4 World;
float4x4 View;
float4x4 Projection;
float4 Color;
texture BaseTexture;
texture OverTexture;

sampler BaseSampler = sampler_state { Texture = <BaseTexture>; };
sampler OverSampler = sampler_state { Texture = <OverTexture>; };

struct VertexShaderInput
{
    float4 Position : POSITION0;
    float2 TexCoord : TEXCOORD0;
};

struct VertexShaderOutput
{
    float4 Position : POSITION0;
    float2 TexCoord : TEXCOORD0;
};

VertexShaderOutput VertexShaderFunction(VertexShaderInput input)
{
    VertexShaderOutput output;
    output.Position = mul(mul(mul(input.Position, World), View), Projection);
    output.TexCoord = input.TexCoord;
    return output;
}

float4 PixelShaderFunction(VertexShaderOutput input) : COLOR0
{
    return saturate(tex2D(BaseSampler, input.TexCoord) * tex2D(OverSampler, input.TexCoord) * Color);
}

technique Technique1
{
    pass Pass1
    {
        VertexShader = compile vs_2_0 VertexShaderFunction();
        PixelShader = compile ps_2_0 PixelShaderFunction();
    }
}
