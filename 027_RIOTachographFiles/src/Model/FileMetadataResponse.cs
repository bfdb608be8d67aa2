namespace RIO.TachographFiles.Model
{
    /// <summary>
    /// Written (the generated models are not in the repository): the answer of FilesGet and FilesFileIdGet. Nothing
    /// in the repository calls the RIO client or reads its answer, so it has no members.
    /// </summary>
    public class FileMetadataResponse
    {
    }
}
