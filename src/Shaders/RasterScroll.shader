Shader "Custom/RasterScroll"
{
}
