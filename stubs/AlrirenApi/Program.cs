// Stand-in for the Alriren REST API server: `dotnet run --project stubs/AlrirenApi` serves it on http://127.0.0.1:5080 (--urls overrides).
AlrirenApi.AlrirenApiServer.Create(args).Run();
