// Stand-in for the product's backend servers (Telecare, remote tuning, remote fitting and the others the app calls): starts the server.
using Backend;

var app = BackendServer.Build(args);
await app.RunAsync();
