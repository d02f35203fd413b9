/*
 * Holds one unsigned 32-bit integer in a struct named size_t.
 */
namespace FFmpeg.AutoGen {
  public struct size_t {
    public uint value;
  }
}
