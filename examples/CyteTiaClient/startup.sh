#!/bin/sh
# Initial startup command: the service starts it on the first wake-up when no client listens.
date >> /tmp/cytetia-startup.log
