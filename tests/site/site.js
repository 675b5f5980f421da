// Starts the example site, or a built copy of it, with its start command on a free loopback port.
const { spawn } = require('node:child_process');
const net = require('node:net');
const path = require('node:path');

const exampleDir = path.resolve(__dirname, '../../example');

function freePort() {
  return new Promise((resolve, reject) => {
    const server = net.createServer().listen(0, '127.0.0.1', () => {
      const { port } = server.address();
      server.close(() => resolve(port));
    }).on('error', reject);
  });
}

async function startSite(siteDir = exampleDir, env = {}) {
  const port = await freePort();
  const child = spawn('bash', [path.join(siteDir, 'run.sh'), String(port)], { stdio: ['ignore', 'inherit', 'inherit'], env: { ...process.env, ...env } });
  const exited = new Promise((resolve) => child.on('exit', resolve));
  const url = `http://127.0.0.1:${port}/`;
  const deadline = Date.now() + 300000;
  for (;;) {
    if (child.exitCode !== null) throw new Error('run.sh ended with ' + child.exitCode);
    try {
      if ((await fetch(url)).status === 200) break;
    } catch (e) { /* not up yet */ }
    if (Date.now() > deadline) throw new Error('the site did not come up at ' + url);
    await new Promise((resolve) => setTimeout(resolve, 500));
  }
  return { url, stop: () => { child.kill('SIGTERM'); return exited; } };
}

module.exports = { startSite, exampleDir };
