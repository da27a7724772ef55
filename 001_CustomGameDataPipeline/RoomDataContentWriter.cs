using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;

namespace CustomGameData
{
    /// <summary>
    /// Writes a RoomData in the order RoomDataContentReader reads it: width, height, then every
    /// entry of Items, row markers included.
    /// </summary>
    [ContentTypeWriter]
    public class RoomDataContentWriter : ContentTypeWriter<RoomData>
    {
        protected override void Write(ContentWriter output, RoomData value)
        {
            output.Write(value.Width);
            output.Write(value.Height);

            foreach (TileData tile in value.Items)
            {
                output.WriteObject(tile);
            }
        }

        public override string GetRuntimeReader(TargetPlatform targetPlatform)
        {
            return typeof(RoomDataContentReader).AssemblyQualifiedName;
        }
    }
}
