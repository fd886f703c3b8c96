/*
 * A repository of Texture records that adds nothing to AbstractRepository.
 */
using Content.Repository;

namespace Content
{
    public class TextureRepository : AbstractRepository<Texture>
    {
    }
}
