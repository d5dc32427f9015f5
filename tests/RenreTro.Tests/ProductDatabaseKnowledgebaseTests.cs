using System;
using Xunit;
using static RenreTro.Tests.Product;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main.Rest;

namespace RenreTro.Tests
{
    // Knowledge-base articles on the product database (the SQL Server stand-in), through 032's REST façade
    // EnvironmentMgmtBusinessService as 040's REST EnvironmentMgmtService calls it.
    public class ProductDatabaseKnowledgebaseTests
    {
        // UpdateKnowledgebaseArticle adds, updates and deletes; update and delete name the article by its id.
        [Fact]
        public void ArticleIsUpdatedAndDeletedThroughTheFacade()
        {
            SignInAsSuperUser();
            string sourceId = "evt-" + Guid.NewGuid().ToString("N");
            Func<KnowledgebaseOperation, string, string, AdminServiceResponse> update = (operation, articleId, text) =>
                EnvironmentMgmtBusinessService.UpdateKnowledgebaseArticle(new UpdateKnowledgebaseArticleRequest
                {
                    operation = operation, sourceType = KnowledgebaseSourceType.EventLog, sourceId = sourceId, articleId = articleId,
                    article = new KnowledgebaseArticle { title = "Disk full", article = text }
                });

            Assert.True(update(KnowledgebaseOperation.Add, "new", "Free some space.").success);
            string id = Sql("SELECT ArticleId FROM selvetro_kb_SourceMapping WHERE SourceId=@p0", sourceId).ToString();

            Assert.True(update(KnowledgebaseOperation.Update, id, "Move the archive.").success);
            Assert.Equal("Move the archive.", Sql("SELECT Article FROM selvetro_kb_Article WHERE Id=@p0", Guid.Parse(id)));

            Assert.True(update(KnowledgebaseOperation.Delete, id, null).success);
            Assert.Null(Sql("SELECT Article FROM selvetro_kb_Article WHERE Id=@p0", Guid.Parse(id)));
        }
    }
}
