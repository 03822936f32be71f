float4x4 World;
float4x4 View;
float4x4 Projection;
float4 ColorLight;
float4 ColorFull;
texture DiffuseTexture;
texture LightTexture;

sampler DiffuseSampler = sampler_state { Texture = <DiffuseTexture>; };
sampler LightSampler = sampler_state { Texture = <LightTexture>; };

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
    return saturate(tex2D(DiffuseSampler, input.TexCoord) * tex2D(LightSampler, input.TexCoord) * (ColorFull + ColorLight));
}

technique Technique1
{
    pass Pass1
    {
        VertexShader = compile vs_2_0 VertexShaderFunction();
        PixelShader = compile ps_2_0 PixelShaderFunction();
    }
}
