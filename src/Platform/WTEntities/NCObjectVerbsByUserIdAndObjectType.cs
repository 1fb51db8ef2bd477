/*
 * Lists the NCObjectVerb rows that one application user may apply to one object type. It joins
 * each verb to its object-type links, then to the role grants on those links, and then to the
 * user's role links. The constructor casts the long user and type ids to int and passes them to
 * the two-parent list base, which exposes them to the query as ParentId and ParentId2.
 */
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities // package name must be passed with the tool's argument "namespace"
{
    public class NCObjectVerbsByUserIdAndObjectType : Foreign2XEntitiesList<NCObjectVerb>
    {
        public NCObjectVerbsByUserIdAndObjectType(WTDataProvider wtdp, long UserId, long ObjectTypeId)
            : base(wtdp, (int)UserId, (int)ObjectTypeId) {}

        protected override string GetQuery() 
        {
            // The item instance is created only so the query can read its table name, key name and
            // field list.
            WTEntity tmpobj = GetItemInstance();
            // DISTINCT collapses duplicates when several of the user's roles grant the same verb.
            // {4} takes ParentId2, which is the object type, and {5} takes ParentId, which is the
            // user. The key column is aliased to Nr.
            string query = string.Format(@"SELECT DISTINCT {0}, {1}.{2} AS Nr 
FROM (({3} 
    INNER JOIN NCObjectTypeVerbs 
            ON NCObjectVerbs.Nr = NCObjectTypeVerbs.NCObjectVerbNr) 
        INNER JOIN NCRoleObjectTypeVerbs 
                ON NCRoleObjectTypeVerbs.NCObjectTypeVerbNr = NCObjectTypeVerbs.Nr) 
            INNER JOIN AppUserRoleLinks 
                    ON AppUserRoleLinks.UserRoleId = NCRoleObjectTypeVerbs.UserRoleId 
WHERE NCObjectTypeNr = {4} AND AppUserRoleLinks.AppUserId = {5} 
ORDER BY NCObjectVerbs.Nr",
                                         tmpobj.DBMeta.GetFieldsAsString(null,false,true,false,false),
                                         tmpobj.TableName,
                                         tmpobj.KeyName,
                                         tmpobj.TableName,
                                         ParentId2, 
                                         ParentId);
            return query;
        }
    }
}
